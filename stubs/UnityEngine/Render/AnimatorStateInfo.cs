// Stand-in for Unity's AnimatorStateInfo: the current state of an Animator layer.
namespace UnityEngine
{
    /// <summary>Current animator state; every state lasts 1 second.</summary>
    public struct AnimatorStateInfo
    {
        internal float m_NormalizedTime;

        /// <summary>Time in the state in units of its length (1 = one full play; keeps growing when looping).</summary>
        public float normalizedTime { get { return m_NormalizedTime; } }

        /// <summary>Length of the state in seconds (always 1 in the stand-in).</summary>
        public float length { get { return 1f; } }
    }
}
