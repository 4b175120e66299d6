// Stand-in for Unity's IPointerClickHandler: receives OnPointerClick through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
