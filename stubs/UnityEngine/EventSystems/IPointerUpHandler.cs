// Stand-in for Unity's IPointerUpHandler: receives OnPointerUp through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
