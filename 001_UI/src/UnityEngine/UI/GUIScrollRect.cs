using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Scroll view with list-view hooks; base of the data grids. A drag moves the content along the
    /// enabled axes, it glides on after the drag, and each LateUpdate lets UpdateItems add or remove
    /// rows until the content covers the view; out of a drag, content past an end is put back.
    /// </summary>
    public class GUIScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum DirectionType
        {
            Horizontal = 0,
            Vertical = 1,
        }

        /// <summary>Item prefab.</summary>
        public GameObject tableItem;
        public DirectionType m_DirectionType;
        /// <summary>Part of the glide speed kept after one second.</summary>
        public float decelerationRate = 0.135f;
        protected Vector2 m_PrevPosition;
        protected Vector2 m_ContentStartPosition;
        /// <summary>Where the data ends: 1 to the right (x), -1 downward (y).</summary>
        protected int directionSign;
        private Vector2 m_PointerStartPosition;
        private Vector2 m_Velocity;
        private bool m_Dragging;
        private Bounds m_ViewBounds;
        private Bounds m_ContentBounds;

        public RectTransform content { get; set; }
        /// <summary>The visible area; this object's rect when not set.</summary>
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; }
        public bool vertical { get; set; }

        private RectTransform viewRect
        {
            get { return viewport != null ? viewport : (RectTransform)transform; }
        }

        protected override void Awake()
        {
            base.Awake();
            directionSign = m_DirectionType == DirectionType.Horizontal ? 1 : -1;
        }

        protected virtual bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            return false;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_PointerStartPosition = eventData.position;
            m_ContentStartPosition = content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(m_ContentStartPosition + eventData.position - m_PointerStartPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        /// <summary>Measures the drag speed, or glides and slows down after it, then updates the rows.</summary>
        protected virtual void LateUpdate()
        {
            float dt = Time.unscaledDeltaTime;
            if (m_Dragging)
            {
                if (dt > 0)
                {
                    m_Velocity = (content.anchoredPosition - m_PrevPosition) / dt;
                }
            }
            else if (m_Velocity != Vector2.zero)
            {
                m_Velocity *= (float)System.Math.Pow(decelerationRate, dt);
                if (m_Velocity.magnitude < 1)
                {
                    m_Velocity = Vector2.zero;
                }
                SetContentAnchoredPosition(content.anchoredPosition + m_Velocity * dt);
            }
            UpdateBounds(true);
            if (!m_Dragging)
            {
                Vector2 offset = CalculateOffset();
                if (offset != Vector2.zero)
                {
                    // The glide stops at the edge it came back to.
                    if (offset.x != 0)
                    {
                        m_Velocity.x = 0;
                    }
                    if (offset.y != 0)
                    {
                        m_Velocity.y = 0;
                    }
                    SetContentAnchoredPosition(content.anchoredPosition + offset);
                    UpdateBounds(true);
                }
            }
            m_PrevPosition = content.anchoredPosition;
        }

        /// <summary>
        /// How far the content must move so that neither of its edges lies inside the view; content
        /// shorter than the view is put with its start (left, top) on the view's start.
        /// </summary>
        private Vector2 CalculateOffset()
        {
            Vector2 offset = Vector2.zero;
            if (horizontal)
            {
                if (m_ContentBounds.min.x > m_ViewBounds.min.x)
                {
                    offset.x = m_ViewBounds.min.x - m_ContentBounds.min.x;
                }
                else if (m_ContentBounds.max.x < m_ViewBounds.max.x)
                {
                    offset.x = m_ViewBounds.max.x - m_ContentBounds.max.x;
                }
            }
            if (vertical)
            {
                if (m_ContentBounds.max.y < m_ViewBounds.max.y)
                {
                    offset.y = m_ViewBounds.max.y - m_ContentBounds.max.y;
                }
                else if (m_ContentBounds.min.y > m_ViewBounds.min.y)
                {
                    offset.y = m_ViewBounds.min.y - m_ContentBounds.min.y;
                }
            }
            return offset;
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        /// <summary>
        /// Lays the canvas out and measures the view and the content (in the view's space); with
        /// updateItems, lets UpdateItems change the rows until it changes nothing.
        /// </summary>
        protected void UpdateBounds(bool updateItems)
        {
            do
            {
                Canvas.ForceUpdateCanvases();
                var view = viewRect;
                m_ViewBounds = new Bounds(view.rect.center, view.rect.size);
                Vector3 offset = content.position - view.position;
                m_ContentBounds = new Bounds((Vector3)content.rect.center + offset, content.rect.size);
            }
            while (updateItems && UpdateItems(m_ViewBounds, m_ContentBounds));
        }

        /// <summary>Moves the content, only along the enabled axes.</summary>
        protected void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal)
            {
                position.x = content.anchoredPosition.x;
            }
            if (!vertical)
            {
                position.y = content.anchoredPosition.y;
            }
            content.anchoredPosition = position;
        }

        /// <summary>
        /// Scrolls along the data's direction: 0 puts the content's start at the view's start, 1 its
        /// end at the view's end (when the content is longer than the view).
        /// </summary>
        public void SetNormalizedPositionToEnd(float value)
        {
            UpdateBounds(false);
            bool x = directionSign > 0;
            float viewSize = x ? m_ViewBounds.size.x : m_ViewBounds.size.y;
            float size = x ? m_ContentBounds.size.x : m_ContentBounds.size.y;
            float viewStart = (x ? m_ViewBounds.center.x : m_ViewBounds.center.y) - directionSign * viewSize / 2;
            float start = (x ? m_ContentBounds.center.x : m_ContentBounds.center.y) - directionSign * size / 2;
            float delta = viewStart - directionSign * value * Mathf.Max(0, size - viewSize) - start;
            content.anchoredPosition += x ? new Vector2(delta, 0) : new Vector2(0, delta);
        }
    }
}
