// Stand-in for Unity's YieldInstruction: base of what a coroutine can yield to wait.
namespace UnityEngine
{
    /// <summary>Base class of coroutine wait instructions.</summary>
    public class YieldInstruction
    {
    }
}
