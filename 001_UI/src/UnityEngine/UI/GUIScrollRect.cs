using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Scroll view with list-view hooks; base of the data grids.</summary>
    public class GUIScrollRect : UIBehaviour
    {
        public enum DirectionType
        {
            Horizontal = 0,
            Vertical = 1,
        }

        /// <summary>Item prefab.</summary>
        public GameObject tableItem;
        public DirectionType m_DirectionType;
        protected Vector2 m_PrevPosition;
        protected Vector2 m_ContentStartPosition;
        protected int directionSign;

        public RectTransform content { get; set; }
        public bool horizontal { get; set; }
        public bool vertical { get; set; }

        protected virtual bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            return false;
        }

        protected virtual void LateUpdate()
        {
        }

        public void StopMovement()
        {
        }

        protected void UpdateBounds(bool updateItems)
        {
        }

        protected void SetContentAnchoredPosition(Vector2 position)
        {
        }

        public void SetNormalizedPositionToEnd(float value)
        {
        }
    }
}
