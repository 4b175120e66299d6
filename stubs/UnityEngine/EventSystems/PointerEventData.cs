// Stand-in for Unity's PointerEventData: the data of a pointer (mouse/touch) event.
namespace UnityEngine.EventSystems
{
    /// <summary>Pointer state passed to the pointer and drag handlers.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Mouse button of the event.</summary>
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
        public bool dragging { get; set; }
    }
}
