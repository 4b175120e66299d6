// Stand-in for Unity's WaitForSeconds: suspends a coroutine for an amount of game time.
namespace UnityEngine
{
    /// <summary>Waits the given seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
