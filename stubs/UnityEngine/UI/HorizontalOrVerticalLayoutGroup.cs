// Stand-in for Unity's HorizontalOrVerticalLayoutGroup: children in a row or column, spaced apart.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }

        /// <summary>Child sizes as the layout uses them: their own.</summary>
        private List<Vector2> GetChildSizes(List<RectTransform> children)
        {
            return children.ConvertAll(child => child.rect.size);
        }

        /// <summary>Lays children along x (vertical false) or y (vertical true).</summary>
        protected void PlaceAlongAxis(bool vertical)
        {
            var children = GetActiveChildren();
            var sizes = GetChildSizes(children);
            float pos = 0;
            for (int i = 0; i < children.Count; i++)
            {
                var s = sizes[i];
                if (vertical)
                    SetChild(children[i], 0, pos, s.x, s.y);
                else
                    SetChild(children[i], pos, 0, s.x, s.y);
                pos += (vertical ? s.y : s.x) + spacing;
            }
        }

        /// <summary>Sum of the sizes plus spacing along the axis, the largest size across it.</summary>
        protected Vector2 GetSizeAlongAxis(bool vertical)
        {
            var sizes = GetChildSizes(GetActiveChildren());
            float along = 0;
            float across = 0;
            foreach (var s in sizes)
            {
                along += vertical ? s.y : s.x;
                across = Mathf.Max(across, vertical ? s.x : s.y);
            }
            if (sizes.Count > 1)
                along += spacing * (sizes.Count - 1);
            return vertical ? new Vector2(across, along) : new Vector2(along, across);
        }
    }
}
