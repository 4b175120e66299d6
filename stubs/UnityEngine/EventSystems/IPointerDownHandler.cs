// Stand-in for Unity's IPointerDownHandler: receives OnPointerDown through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
