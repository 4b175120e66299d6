/*
 * Checks the skill-area geometry helpers against points worked out by hand: rectangle, circle and
 * sector outlines, plus the point-in-rectangle and point-in-sector hit tests. Every shape starts
 * at or near the origin so corners and arc points are easy to compute, and Near absorbs small
 * float error.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestUtil;

public class SkillUtilsTests
{
    [Fact]
    public void SkillAreaOutlinesAndHits()
    {
        // The direction is +z with length 2, the width is 4 and the length is 10. The corners sit
        // 2 (half the width) either side of the axis and 10 along it, so the direction's length
        // does not stretch the shape.
        var rect = new List<Vector3>(SkillUtils.DrawRect(Vector3.zero, new Vector3(0, 0, 2), 4, 10));
        Assert.Equal(4, rect.Count);
        Near(new Vector3(2, 0, 0), rect[0]);
        Near(new Vector3(2, 0, 10), rect[1]);
        Near(new Vector3(-2, 0, 10), rect[2]);
        Near(new Vector3(-2, 0, 0), rect[3]);
        // The y of 5 plays no part. The point is 1.9 across and 9.9 along, just inside the
        // half-width of 2 and the length of 10.
        Assert.True(SkillUtils.IsInRect(Vector3.zero, Vector3.forward, new Vector3(1.9f, 5, 9.9f), 4, 10));
        // The target (1,0,3) is about 18 degrees off the axis and about 3.16 away, so it lies
        // within the 45 degree half-angle and between radii 1 and 5.
        Assert.True(SkillUtils.IsInSector(Vector2.zero, new Vector2(0, 1), new Vector3(1, 0, 3), 90, 1, 5));
        // Only the horizontal offset counts: (3,4) gives 5, although y differs by 7.
        Assert.Equal(5, SkillUtils.Dist(new Vector3(0, 5, 0), new Vector3(3, -2, 4)), 3);
    }

    [Fact]
    public void CircleClosesAndSectorStepsByTenDegrees()
    {
        // 4 is the segment count and 2 the radius. Points start on +x at (3,2,3), the next is a
        // quarter turn round at +z, and a fifth point repeats the first to close the loop.
        var circle = new List<Vector3>(SkillUtils.DrawCircle(new Vector3(1, 2, 3), 4, 2));
        Assert.Equal(5, circle.Count);
        Near(new Vector3(3, 2, 3), circle[0]);
        Near(new Vector3(1, 2, 5), circle[1]);
        Near(circle[0], circle[4]);

        // Arc points run from -45 to +45 degrees in steps of 10, which gives ten of them starting
        // on the -x side. The apex opens and closes the outline, so there are 12 points in all.
        var sector = new List<Vector3>(SkillUtils.DrawSector(Vector3.zero, Vector3.forward, 90, 5));
        Assert.Equal(12, sector.Count);
        Near(Vector3.zero, sector[0]);
        Near(new Vector3(-3.5355f, 0, 3.5355f), sector[1]);
        Near(new Vector3(3.5355f, 0, 3.5355f), sector[10]);
        Near(Vector3.zero, sector[11]);
        // 45 degrees: -22.5 .. 17.5 around the direction, the last edge left out.
        Assert.Equal(7, SkillUtils.DrawSector(Vector3.zero, Vector3.forward, 45, 5).Count);
    }

    [Fact]
    public void RectRejectsBehindAndOutside()
    {
        // A point just behind the start, one just past the half-width and one just past the length
        // each miss.
        Assert.False(SkillUtils.IsInRect(Vector3.zero, Vector3.forward, new Vector3(0, 0, -0.1f), 4, 10));
        Assert.False(SkillUtils.IsInRect(Vector3.zero, Vector3.forward, new Vector3(2.1f, 0, 5), 4, 10));
        Assert.False(SkillUtils.IsInRect(Vector3.zero, Vector3.forward, new Vector3(0, 0, 10.1f), 4, 10));
        // A direction with a y component still gives a flat rectangle. A point exactly 2 across,
        // on the edge, counts as inside.
        Assert.True(SkillUtils.IsInRect(Vector3.zero, new Vector3(0, 3, 1), new Vector3(-2, 0, 0.5f), 4, 10));
    }

    [Fact]
    public void SectorInnerAndOuterRadiusRules()
    {
        var start = Vector2.zero;
        var dir = new Vector2(0, 1);
        // This point is behind the start but only about 0.71 away, inside inner radius 1, so it
        // hits whatever its angle.
        Assert.True(SkillUtils.IsInSector(start, dir, new Vector3(0.5f, 0, -0.5f), 90, 1, 5));
        Assert.False(SkillUtils.IsInSector(start, dir, new Vector3(0, 0, -3), 90, 1, 5));
        Assert.False(SkillUtils.IsInSector(start, dir, new Vector3(0, 0, 6), 90, 1, 5));
        // With an inner radius of -2, a point 1 along the axis misses while one 3 along hits.
        Assert.False(SkillUtils.IsInSector(start, dir, new Vector3(0, 0, 1), 90, -2, 5));
        Assert.True(SkillUtils.IsInSector(start, dir, new Vector3(0, 0, 3), 90, -2, 5));
        // At 360 degrees the angle no longer matters, so a point straight behind at distance 3
        // hits.
        Assert.True(SkillUtils.IsInSector(start, dir, new Vector3(0, 0, -3), 360, 1, 5));
        Assert.Equal(5, SkillUtils.Dist(0, 0, 3, 4), 3);
    }
}
