// Stand-in for Unity's LayoutGroup: places its active children and gives itself its preferred size.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the layout groups; layout runs on Canvas.ForceUpdateCanvases.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        private static readonly List<LayoutGroup> s_Enabled = new List<LayoutGroup>();

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Enabled.Add(this);
        }

        protected override void OnDisable()
        {
            s_Enabled.Remove(this);
            base.OnDisable();
        }

        /// <summary>Size the children need, from their current sizes.</summary>
        internal abstract Vector2 GetPreferredSize();

        /// <summary>Sets the children's anchors, sizes and positions.</summary>
        protected abstract void PlaceChildren();

        /// <summary>Active children as RectTransforms, in sibling order.</summary>
        protected List<RectTransform> GetActiveChildren()
        {
            var list = new List<RectTransform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i) as RectTransform;
                if (child != null && child.gameObject.activeSelf)
                    list.Add(child);
            }
            return list;
        }

        /// <summary>Puts a child at (x, y) from the content's top-left, with the given size.</summary>
        protected static void SetChild(RectTransform child, float x, float y, float width, float height)
        {
            child.anchorMin = new Vector2(0, 1);
            child.anchorMax = new Vector2(0, 1);
            child.sizeDelta = new Vector2(width, height);
            child.anchoredPosition = new Vector2(x + width * child.pivot.x, -y - height * (1 - child.pivot.y));
        }

        /// <summary>Lays this group out, then sizes it on every axis its anchors do not stretch.</summary>
        internal void Layout()
        {
            PlaceChildren();
            var rt = rectTransform;
            var size = GetPreferredSize();
            var sizeDelta = rt.sizeDelta;
            if (rt.anchorMin.x == rt.anchorMax.x)
                sizeDelta.x = size.x;
            if (rt.anchorMin.y == rt.anchorMax.y)
                sizeDelta.y = size.y;
            rt.sizeDelta = sizeDelta;
        }

        internal static void LayoutAll()
        {
            s_Enabled.RemoveAll(g => g == null);
            var groups = s_Enabled.FindAll(g => g.isActiveAndEnabled);
            groups.Sort((a, b) => Depth(b.transform).CompareTo(Depth(a.transform)));
            foreach (var g in groups)
            {
                g.Layout();
            }
        }

        private static int Depth(Transform t)
        {
            int depth = 0;
            for (var p = t.parent; p != null; p = p.parent)
                depth++;
            return depth;
        }
    }
}
