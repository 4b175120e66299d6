/*
 * Restricts GUIDataGridII to the horizontal axis whatever direction the base class is set to.
 * Sizes are preferred widths plus spacing, dimensions are x, and content shifts along negative x.
 * UpdateItems repeats the horizontal branch of the base class, adding or removing at most one row
 * at each end per call.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class GUIHorizontalDataGrid : GUIDataGridII
    {
        protected override float GetSize(RectTransform item)
        {
            return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(-value, 0);
        }

        protected override void Awake()
        {
            base.Awake();
            // After the base class's Awake, directionSign is set to 1.
            directionSign = 1;
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool updated = false;
            // The view passing content's right edge adds a row; content reaching more than
            // threshold past the view removes one.
            if (viewBounds.max.x > contentBounds.max.x)
            {
                var size = NewItemAtEnd();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        //扔掉的大小不要小于threshold
                        threshold = size * 1.1f;
                    }
                    updated = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                var size = DeleteItemAtEnd();
                if (size > 0)
                {
                    updated = true;
                }
            }

            if (viewBounds.min.x < contentBounds.min.x)
            {
                var size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        //扔掉的大小不要小于threshold
                        threshold = size * 1.1f;
                    }
                    updated = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                var size = DeleteItemAtStart();
                if (size > 0)
                {
                    updated = true;
                }
            }

            return updated;
        }
    }
}
