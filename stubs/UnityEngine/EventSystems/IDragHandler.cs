// Stand-in for Unity's IDragHandler: receives OnDrag through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
