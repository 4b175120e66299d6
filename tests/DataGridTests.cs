/*
 * Drives the recycling list controls GUIDataGridII, GUIHorizontalDataGrid and GUIDataTable through
 * their public members. Each test builds a grid with a content child and a layout group, assigns a
 * data list, steps the engine, and sends drags and clicks through ExecuteEvents. The checks read
 * which data index each pooled row holds, in child order, plus the content's anchored position.
 * Rows that scroll out take new indices and data instead of being destroyed, so one Row object can
 * be followed across a scroll.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DataGridTests
{
    /// <summary>
    /// Renderer put on every row; it only stores what the grid hands it, so tests read index, data
    /// and highlight straight off the row.
    /// </summary>
    public class Row : MonoBehaviour, IDataRenderer
    {
        public object data { get; set; }
        public int index { get; set; }
        public bool selected;

        public void SetSelected(bool value)
        {
            selected = value;
        }
    }

    /// <summary>
    /// view is the size of the visible area and row the size of the template. A perLine above 1
    /// lays rows out as a grid with that many columns.
    /// </summary>
    static T Grid<T>(bool vertical, Vector2 view, Vector2 row, int perLine = 1) where T : GUIDataGridII
    {
        Engine.Clear();
        var go = new GameObject("grid");
        // Kept inactive until every field below is set; as in Unity, components on an inactive
        // object start up only when the object is activated.
        go.SetActive(false);
        go.AddComponent<RectTransform>().sizeDelta = view;
        var content = new GameObject("content").AddComponent<RectTransform>();
        content.SetParent(go.transform, false);
        // A vertical content hangs from the view's top edge and stretches across it, and a
        // horizontal one hangs from the left edge. The pivot is at the top-left, so scrolling up
        // raises anchoredPosition.y and scrolling left lowers anchoredPosition.x.
        content.anchorMin = vertical ? new Vector2(0, 1) : Vector2.zero;
        content.anchorMax = vertical ? Vector2.one : new Vector2(0, 1);
        content.pivot = new Vector2(0, 1);
        content.sizeDelta = Vector2.zero;
        if (perLine > 1)
        {
            var g = content.gameObject.AddComponent<GridLayoutGroup>();
            g.cellSize = row;
            g.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            g.constraintCount = perLine;
        }
        else if (vertical)
            content.gameObject.AddComponent<VerticalLayoutGroup>();
        else
            content.gameObject.AddComponent<HorizontalLayoutGroup>();
        var item = new GameObject("row");
        item.SetActive(false);
        item.AddComponent<RectTransform>().sizeDelta = row;
        var grid = go.AddComponent<T>();
        grid.content = content;
        grid.tableItem = item;
        grid.tableItemRenderer = typeof(Row);
        grid.vertical = vertical;
        grid.horizontal = !vertical;
        grid.m_DirectionType = vertical ? GUIScrollRect.DirectionType.Vertical : GUIScrollRect.DirectionType.Horizontal;
        go.SetActive(true);
        return grid;
    }

    static object[] Items(int n) => Enumerable.Range(0, n).Select(i => (object)("item" + i)).ToArray();

    /// <summary>
    /// Child order of content is display order, so these arrays list the shown rows from first to
    /// last.
    /// </summary>
    static Row[] Rows(GUIScrollRect grid) =>
        Enumerable.Range(0, grid.content.childCount).Select(i => grid.content.GetChild(i).GetComponent<Row>()).ToArray();

    static int[] Indices(GUIScrollRect grid) => Rows(grid).Select(r => r.index).ToArray();

    /// <summary>
    /// The pointer starts at the origin, so by is how far the drag moves. Without the end event,
    /// the content stays held where the pointer left it.
    /// </summary>
    static void Drag(GUIScrollRect grid, Vector2 by, bool end = true)
    {
        var e = new PointerEventData(null);
        ExecuteEvents.Execute(grid.gameObject, e, ExecuteEvents.beginDragHandler);
        e.position = by;
        ExecuteEvents.Execute(grid.gameObject, e, ExecuteEvents.dragHandler);
        Engine.Step(0.1f);
        if (end)
            ExecuteEvents.Execute(grid.gameObject, e, ExecuteEvents.endDragHandler);
    }

    static void Click(Component row) =>
        ExecuteEvents.Execute(row.gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);

    [Fact]
    public void VerticalListShowsOnlyVisibleRowsAndRecyclesThem()
    {
        var grid = Grid<GUIDataGridII>(true, new Vector2(200, 300), new Vector2(200, 100));
        grid.dataProvider = Items(100);
        Engine.Step(0.1f);
        // A 300-high view with 100-high rows shows 4 rows.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Indices(grid));
        var first = Rows(grid)[0];

        Drag(grid, new Vector2(0, 250), false);
        grid.StopMovement();
        // Dragging 250 up scrolls rows 0 and 1 out, and their objects come back at the bottom as 4
        // and 5. The two rows leaving the top account for 200 of the drag, so the content sits at
        // 250 − 200 = 50.
        Assert.Equal(new[] { 2, 3, 4, 5 }, Indices(grid));
        Assert.Equal(5, first.index);
        Assert.Equal("item5", first.data);
        Assert.Equal(50, grid.content.anchoredPosition.y, 3);

        object chosen = null;
        grid.selectedChangeHandler = d => chosen = d;
        // The veto receives the row's data and rejects item3, so clicking the second shown row
        // (index 3) selects nothing.
        grid.beforeItemClickHandler = d => (string)d != "item3";
        Click(Rows(grid)[1]);
        Assert.Null(chosen);
        Click(Rows(grid)[2]);
        Assert.Equal("item4", chosen);
        Assert.Equal(4, grid.selectIndex);
        Assert.True(Rows(grid)[2].selected);
        // Selecting an index not shown drops the shown highlight; a new list moves it to the row of
        // the selected index.
        grid.selectIndex = 50;
        Assert.DoesNotContain(Rows(grid), r => r.selected);
        Assert.Equal("item50", grid.selectedItem);
        grid.selectIndex = 3;
        // Assigning a list again shows rows 0 to 3, so the highlight lands on the fourth row.
        grid.dataProvider = Items(100);
        Assert.Equal(new[] { false, false, false, true }, Rows(grid).Select(r => r.selected));

        bool atEnd = false;
        grid.goToEndHandler = () => atEnd = true;
        grid.GoToEnd();
        Engine.Step(0.1f);
        Assert.True(atEnd);
        Assert.Equal(new[] { 96, 97, 98, 99 }, Indices(grid));
        // The last row's bottom sits on the view's bottom.
        Assert.Equal(-300, grid.content.anchoredPosition.y - grid.content.rect.height, 3);

        // From the end, item 90 is brought to the view's top.
        grid.GoToItem(90);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        // Index 90's place among the shown rows × the 100 row height is the expected offset.
        Assert.Equal(System.Array.IndexOf(Indices(grid), 90) * 100, grid.content.anchoredPosition.y, 3);
    }

    [Fact]
    public void DragKeepsGlidingUntilItSlowsDown()
    {
        var grid = Grid<GUIDataGridII>(true, new Vector2(200, 300), new Vector2(200, 100));
        grid.dataProvider = Items(100);
        Engine.Step(0.1f);
        // Released after moving 50, so the content keeps moving on its own.
        Drag(grid, new Vector2(0, 50));
        float y = grid.content.anchoredPosition.y;
        Engine.Step(0.1f);
        Assert.True(grid.content.anchoredPosition.y > y);
        // 100 frames are ten simulated seconds, enough for the glide to stop; one more frame then
        // leaves the position unchanged.
        for (int i = 0; i < 100; i++)
            Engine.Step(0.1f);
        y = grid.content.anchoredPosition.y;
        Engine.Step(0.1f);
        Assert.Equal(y, grid.content.anchoredPosition.y);
    }

    [Fact]
    public void ContentPastAnEndComesBackAfterTheDrag()
    {
        var grid = Grid<GUIDataGridII>(true, new Vector2(200, 300), new Vector2(200, 100));
        grid.dataProvider = Items(10);
        Engine.Step(0.1f);
        grid.GoToEnd();
        Engine.Step(0.1f);
        // A fling at the end glides back to it, not on into empty space.
        Drag(grid, new Vector2(0, 250));
        for (int i = 0; i < 20; i++)
            Engine.Step(0.1f);
        Assert.Equal(new[] { 6, 7, 8, 9 }, Indices(grid));
        Assert.Equal(-300, grid.content.anchoredPosition.y - grid.content.rect.height, 3);

        // A drag past the start, held, stays; released, the first column is back on the left.
        var row = Grid<GUIHorizontalDataGrid>(false, new Vector2(300, 100), new Vector2(100, 100));
        row.dataProvider = Items(20);
        Engine.Step(0.1f);
        // While held, the content follows the pointer the full 150, with no pull back.
        Drag(row, new Vector2(150, 0), false);
        Engine.Step(0.1f);
        Assert.Equal(150, row.content.anchoredPosition.x, 3);
        // A fresh event at the same position ends the drag; one frame later the content is back at
        // 0.
        ExecuteEvents.Execute(row.gameObject, new PointerEventData(null) { position = new Vector2(150, 0) }, ExecuteEvents.endDragHandler);
        Engine.Step(0.1f);
        Assert.Equal(0, row.content.anchoredPosition.x, 3);
        Assert.Equal(new[] { 0, 1, 2 }, Indices(row));
    }

    [Fact]
    public void HorizontalGridScrollsAlongX()
    {
        var grid = Grid<GUIHorizontalDataGrid>(false, new Vector2(300, 100), new Vector2(100, 100));
        grid.dataProvider = Items(20);
        Engine.Step(0.1f);
        Assert.Equal(new[] { 0, 1, 2 }, Indices(grid));
        Drag(grid, new Vector2(-250, 0), false);
        Assert.Equal(new[] { 2, 3, 4, 5 }, Indices(grid));
        // Dragging 250 left scrolls columns 0 and 1 out and reuses them as 4 and 5, which gives
        // −250 + 2 × 100 = −50.
        Assert.Equal(-50, grid.content.anchoredPosition.x, 3);
    }

    [Fact]
    public void ThreeToALineAddAndRemoveWholeLines()
    {
        // A 180 × 150 view fits three 60-wide cells a line and two 100-high lines, so 6 items
        // show.
        var grid = Grid<GUIDataGridII>(true, new Vector2(180, 150), new Vector2(60, 100), 3);
        grid.dataProvider = Items(10);
        Engine.Step(0.1f);
        Assert.Equal(Enumerable.Range(0, 6), Indices(grid));

        Drag(grid, new Vector2(0, 250));
        grid.StopMovement();
        // After the drag stops, the last two lines show: 6, 7 and 8, then the partial line holding
        // 9.
        Assert.Equal(new[] { 6, 7, 8, 9 }, Indices(grid));

        // Back up: the partial last line (9) goes alone, whole lines come back at the start.
        Drag(grid, new Vector2(0, -150), false);
        Assert.Equal(Enumerable.Range(0, 9), Indices(grid));
        grid.GoToItem(7);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        // Item 7's place among the shown rows, divided by 3, is its line; × 100 gives the offset
        // that puts that line at the top.
        Assert.Equal(System.Array.IndexOf(Indices(grid), 7) / 3 * 100, grid.content.anchoredPosition.y, 3);

        // Starting at 2 leaves no room for a whole line before it.
        grid.RefillCells(2);
        Assert.Equal(2, Indices(grid)[0]);
    }

    [Fact]
    public void SelectionComesBackAndListShrinks()
    {
        var grid = Grid<GUIDataGridII>(true, new Vector2(200, 300), new Vector2(200, 120));
        grid.dataProvider = Items(100);
        Engine.Step(0.1f);
        Assert.Equal(132, grid.threshold, 3);
        Click(Rows(grid)[1]);
        var selected = Rows(grid)[1];

        Drag(grid, new Vector2(0, 600));
        grid.StopMovement();
        // After 600 up, index 1 is off the list, and the row object that showed it loses its
        // highlight when it is reused.
        Assert.DoesNotContain(1, Indices(grid));
        Assert.False(selected.selected);
        Drag(grid, new Vector2(0, -600));
        grid.StopMovement();
        // Scrolled back, whichever row now shows index 1 is highlighted again, and no other row
        // is.
        Assert.Contains(Rows(grid), r => r.index == 1 && r.selected);
        Assert.Equal(1, Rows(grid).Count(r => r.selected));

        grid.UpdateDataProvider(Items(2));
        // Shrunk to two items, only two rows remain and totalCount follows.
        Assert.Equal(new[] { 0, 1 }, Indices(grid));
        Assert.Equal(2, grid.totalCount);
        // Grown again, the rows go on from the last one kept.
        grid.UpdateDataProvider(Items(100));
        Engine.Step(0.1f);
        Assert.Equal(new[] { 0, 1, 2 }, Indices(grid));
    }

    [Fact]
    public void TablePagesWithSelectionAndVeto()
    {
        // content is never set here, yet it is read below, so the table supplies its own.
        Engine.Clear();
        var go = new GameObject("table");
        go.SetActive(false);
        var table = go.AddComponent<GUIDataTable>();
        var item = new GameObject("row");
        item.AddComponent<RectTransform>();
        table.tableItem = item;
        table.tableItemRenderer = typeof(Row);
        // Pages of 10 rows: 25 items give 3 pages, the last holding 5.
        table.pageColumn = 10;
        go.SetActive(true);
        int changes = 0;
        table.currentPageChangeHandler = () => changes++;
        table.dataProvider = Items(25);
        Assert.Equal(3, table.pageCount);
        Assert.Equal(10, table.content.childCount);

        // Starting from page 0, three NextPage calls end on page 2, the last.
        table.NextPage();
        table.NextPage();
        table.NextPage();
        Assert.Equal(2, table.currentPage);
        Assert.Equal(3, changes);
        Assert.Equal(new[] { "item20", "item21", "item22", "item23", "item24" },
            Enumerable.Range(0, table.content.childCount).Select(i => table.content.GetChild(i).GetComponent<Row>().data));

        table.PervPage();
        var rows = Enumerable.Range(0, table.content.childCount).Select(i => table.content.GetChild(i).GetComponent<Row>()).ToArray();
        // Row index is the data index, not the place on the page, so page 1 holds 10 to 19.
        Assert.Equal(Enumerable.Range(10, 10), rows.Select(r => r.index));

        object chosen = null;
        table.selectedChangeHandler = d => chosen = d;
        // Unlike the grid's veto, the table's receives the row's GameObject; here it rejects the
        // first row.
        table.beforeItemClickHandler = row => row != rows[0].gameObject;
        Click(rows[0]);
        Assert.Null(chosen);
        Click(rows[2]);
        Assert.Equal("item12", chosen);
        // selectIndex is a method on the table; it gives 12, the data index of the third row on
        // page 1.
        Assert.Equal(12, table.selectIndex());
        Assert.True(rows[2].selected);

        // Shrunk below the page shown, the page is left empty.
        table.NextPage();
        table.UpdateDataProvider(Items(15));
        Assert.Equal(0, table.content.childCount);
    }
}
