// Stand-in for Unity's IEndDragHandler: receives OnEndDrag through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
