// Stand-in for Unity's IInitializePotentialDragHandler: receives OnInitializePotentialDrag through ExecuteEvents.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }
}
