/*
 * Checks small UI components: a press-and-hold button, a circular layout, a page indicator, a
 * toggle that hides its background while on, a delayed show, an arrow looping along a path, and an
 * outline effect that writes UV bounds into tangents. Pointer events go through ExecuteEvents and
 * time moves with Engine.Step after Engine.Clear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static TestUtil;

public class WidgetTests
{
    /// <summary>
    /// The RectTransform is added before parenting, so each child is a UI element.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform);
        return go;
    }

    [Fact]
    public void ButtonPressedOnlyWhileDownAndInside()
    {
        Engine.Clear();
        var go = new GameObject("btn");
        var b = go.AddComponent<UIButtonPressed>();
        // A single event object is reused. The button counts as pressed only while both down and
        // inside, and exit and re-enter switch it off and on. Disabling and re-enabling clears
        // both flags, and pointer up ends the press.
        var e = new PointerEventData(null);
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerDownHandler);
        Assert.True(b.IsPressed());
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerExitHandler);
        Assert.False(b.IsPressed());
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerEnterHandler);
        Assert.True(b.IsPressed());
        b.enabled = false;
        b.enabled = true;
        Assert.False(b.isPointerDown || b.isPointerInside);
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, e, ExecuteEvents.pointerUpHandler);
        Assert.False(b.IsPressed());
    }

    [Fact]
    public void CircleLayoutCentresActiveChildrenOnTop()
    {
        Engine.Clear();
        var root = new GameObject("circle");
        root.AddComponent<RectTransform>();
        var kids = new List<GameObject>();
        for (int i = 0; i < 4; i++)
            kids.Add(Child(root, "c" + i));
        // An inactive child is skipped by the layout and keeps its (7,7) position.
        kids[1].SetActive(false);
        kids[1].transform.localPosition = new Vector3(7, 7, 0);
        // The three active children lie at radius 10, 30 degrees apart and centred on top: (-5,
        // 8.66) at 120 degrees, (0, 10) at 90 degrees and (5, 8.66) at 60 degrees.
        root.AddComponent<UILayoutCircle>().UpdateLayout();
        Near(new Vector3(-5, 8.66f, 0), kids[0].transform.localPosition);
        Near(new Vector3(7, 7, 0), kids[1].transform.localPosition);
        Near(new Vector3(0, 10, 0), kids[2].transform.localPosition);
        Near(new Vector3(5, 8.66f, 0), kids[3].transform.localPosition);
    }

    [Fact]
    public void PageBarShowsDotsAndMovesMarker()
    {
        Engine.Clear();
        var root = new GameObject("bar");
        var icons = Child(root, "icons");
        var dots = new List<GameObject>();
        for (int i = 0; i < 5; i++)
            dots.Add(Child(icons, "d" + i));
        var marker = Child(root, "marker");
        marker.GetComponent<RectTransform>().anchoredPosition = new Vector2(3, 4);
        var bar = root.AddComponent<UIPageBar>();
        // A page count of 3 shows the first three dots.
        bar.pageCount = 3;
        Assert.Equal(new[] { true, true, true, false, false }, dots.ConvertAll(d => d.activeSelf).ToArray());
        // Pages count from 1: page 2 parents the marker to dots[1] and zeroes its
        // anchoredPosition.
        bar.currentPage = 2;
        Assert.Same(dots[1].transform, marker.transform.parent);
        Assert.Equal(Vector2.zero, marker.GetComponent<RectTransform>().anchoredPosition);
        // Pages 4 and 0 are out of range and are ignored, so page 2 stays.
        bar.currentPage = 4;
        bar.currentPage = 0;
        Assert.Equal(2, bar.currentPage);
        Assert.Same(dots[1].transform, marker.transform.parent);
        // Lowering the count hides dots[1] but leaves currentPage at 2.
        bar.pageCount = 1;
        Assert.False(dots[1].activeSelf);
        Assert.Equal(2, bar.currentPage);
    }

    [Fact]
    public void ToggleBackgroundHiddenWhileOn()
    {
        Engine.Clear();
        var go = new GameObject("toggle");
        var toggle = go.AddComponent<Toggle>();
        var bg = Child(go, "Background").AddComponent<Image>();
        go.AddComponent<UIToggleBtn>();
        Assert.True(bg.enabled);
        var click = new PointerEventData(null) { button = PointerEventData.InputButton.Left };
        // Each left click flips isOn. The Background image is disabled while the toggle is on and
        // enabled again when it is off.
        ExecuteEvents.Execute(go, click, ExecuteEvents.pointerClickHandler);
        Assert.True(toggle.isOn);
        Assert.False(bg.enabled);
        ExecuteEvents.Execute(go, click, ExecuteEvents.pointerClickHandler);
        Assert.True(bg.enabled);
    }

    [Fact]
    public void AnimationEventShowsAfterDelay()
    {
        Engine.Clear();
        var demo = new GameObject("demo");
        var ev = new GameObject("ev").AddComponent<UIAnimationEvent>();
        ev.ShowDemo = demo;
        // The demo is still hidden after 1.1 s and shown by 2.1 s.
        Engine.Step(0.1f);
        Assert.False(demo.activeSelf);
        Engine.Step(1f);
        Assert.False(demo.activeSelf);
        Engine.Step(1f);
        Assert.True(demo.activeSelf);
    }

    [Fact]
    public void ArrowTurnsAlongPathAndLoops()
    {
        Engine.Clear();
        var arrow = new GameObject("arrow").AddComponent<ArrowAnim>();
        arrow.StartAnim(new Vector3(1, 1, 0), new Vector3(4, 4, 0), 1);
        // Local up turns to point along the (3,3) diagonal of the path.
        Near(new Vector3(0.7071f, 0.7071f, 0), arrow.transform.localRotation * Vector3.up);
        // A path 5 long at speed 5 takes a second.
        arrow.StartAnim(new Vector3(1, 1, 0), new Vector3(4, 5, 0));
        // The first step only starts the run, so positions trail the clock by one step. After the
        // second 0.25 s step the arrow is a quarter of the way along: (1,1) + (3,4)/4 = (1.75,2).
        // It is at the end on the fifth sample and back at the start on the sixth.
        var seen = new List<Vector3>();
        for (int i = 0; i < 6; i++)
        {
            Engine.Step(0.25f);
            seen.Add(arrow.transform.localPosition);
        }
        Near(new Vector3(1, 1, 0), seen[0]);
        Near(new Vector3(1.75f, 2, 0), seen[1]);
        Near(new Vector3(4, 5, 0), seen[4]);
        Near(new Vector3(1, 1, 0), seen[5]);
        // After Stop the arrow stays where it was.
        arrow.Stop();
        Engine.Step(0.02f);
        Near(seen[5], arrow.transform.localPosition);
        // A path under one unit long still moves.
        arrow.StartAnim(Vector3.zero, new Vector3(0.5f, 0, 0));
        // Only the second step moves it: 5 x 0.05 = 0.25. A zero-length path leaves the arrow on
        // its point.
        Engine.Step(0.05f);
        Engine.Step(0.05f);
        Near(new Vector3(0.25f, 0, 0), arrow.transform.localPosition);
        arrow.StartAnim(Vector3.one, Vector3.one);
        Engine.Step(0.05f);
        Near(Vector3.one, arrow.transform.localPosition);
    }

    [Fact]
    public void OutlineWritesEachQuadsUvBoundsIntoTangents()
    {
        Engine.Clear();
        var effect = new GameObject("text").AddComponent<ShaderOutLine>();
        var stream = new List<UIVertex>();
        // Each quad is six vertices. The second one lists its UVs in reverse order, yet all six of
        // its vertices get the tangent (min x, min y, max x, max y) = (0.5, 0.4, 0.9, 0.8).
        foreach (var uv in new[] { new Vector4(0, 0, 1, 1), new Vector4(0.9f, 0.8f, 0.5f, 0.4f) })
        {
            var bl = new UIVertex { uv0 = new Vector2(uv.x, uv.y) };
            var tr = new UIVertex { uv0 = new Vector2(uv.z, uv.w) };
            var tl = new UIVertex { uv0 = new Vector2(uv.x, uv.w) };
            var br = new UIVertex { uv0 = new Vector2(uv.z, uv.y) };
            stream.AddRange(new[] { bl, tl, tr, tr, br, bl });
        }
        var vh = new VertexHelper();
        vh.AddUIVertexTriangleStream(stream);
        effect.ModifyMesh(vh);
        vh.GetUIVertexStream(stream);
        Assert.Equal(12, stream.Count);
        for (int i = 0; i < 12; i++)
            Assert.Equal(i < 6 ? new Vector4(0, 0, 1, 1) : new Vector4(0.5f, 0.4f, 0.9f, 0.8f), stream[i].tangent);
    }
}
