// Stand-in for Unity's GridLayoutGroup: children in cells of one size, filled from the top-left.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }

        /// <summary>Horizontal fills a row before the next, Vertical a column.</summary>
        public Axis startAxis { get; set; }
        public Constraint constraint { get; set; }
        /// <summary>
        /// Unity clamps this to at least 1; this stub keeps any value, and 0 divides by zero in
        /// GetGrid.
        /// </summary>
        public int constraintCount { get; set; } = 2;

        /// <summary>Columns and rows for count cells; Flexible fits as many columns as the width allows.</summary>
        private void GetGrid(int count, out int columns, out int rows)
        {
            if (constraint == Constraint.FixedColumnCount)
            {
                columns = constraintCount;
                rows = (count + columns - 1) / columns;
            }
            else if (constraint == Constraint.FixedRowCount)
            {
                rows = constraintCount;
                columns = (count + rows - 1) / rows;
            }
            else
            {
                columns = Mathf.Max(1, Mathf.FloorToInt((rectTransform.rect.width + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                rows = (count + columns - 1) / columns;
            }
        }

        protected override void PlaceChildren()
        {
            var children = GetActiveChildren();
            GetGrid(children.Count, out int columns, out int rows);
            for (int i = 0; i < children.Count; i++)
            {
                int column = startAxis == Axis.Horizontal ? i % columns : i / rows;
                int row = startAxis == Axis.Horizontal ? i / columns : i % rows;
                SetChild(children[i], column * (cellSize.x + spacing.x), row * (cellSize.y + spacing.y), cellSize.x, cellSize.y);
            }
        }

        internal override Vector2 GetPreferredSize()
        {
            // For Flexible, Unity prefers ceil(sqrt(count)) columns; this stub uses the columns
            // that fit the current width.
            GetGrid(GetActiveChildren().Count, out int columns, out int rows);
            return new Vector2(
                Mathf.Max(0, columns * (cellSize.x + spacing.x) - spacing.x),
                Mathf.Max(0, rows * (cellSize.y + spacing.y) - spacing.y));
        }
    }
}
