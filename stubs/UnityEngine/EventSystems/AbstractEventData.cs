// Stand-in for Unity's AbstractEventData: the root of event data.
namespace UnityEngine.EventSystems
{
    /// <summary>Root of the data passed with UI events.</summary>
    public abstract class AbstractEventData
    {
    }
}
