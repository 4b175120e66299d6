// Stand-in for Unity's EventSystem: only named by event data constructors; it dispatches nothing.
namespace UnityEngine.EventSystems
{
    /// <summary>Placeholder; events are delivered with ExecuteEvents.Execute.</summary>
    public class EventSystem : UIBehaviour
    {
    }
}
