// Stand-in for Unity's IPointerExitHandler: receives OnPointerExit through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
