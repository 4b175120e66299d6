// Stand-in for Unity's IPointerEnterHandler: receives OnPointerEnter through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
