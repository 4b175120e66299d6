// Stand-in for Unity's IBeginDragHandler: receives OnBeginDrag through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
