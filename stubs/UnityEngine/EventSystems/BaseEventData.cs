// Stand-in for Unity's BaseEventData: event data bound to an EventSystem.
namespace UnityEngine.EventSystems
{
    /// <summary>Event data of an EventSystem (null is fine here).</summary>
    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
