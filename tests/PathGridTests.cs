/*
 * Checks grid queries and pathfinding on the 16-column sample grid that TestUtil.LoadSampleGrid
 * builds for scene 1001, whose wall and gap the tests rely on. Nodes are found by column and row,
 * by an id of row * 16 + column, or by world position. Judging by the clamp and edge queries, the
 * grid starts at x 100 and its z values end at 212. Dynamic obstacles keep a count per node, so
 * each one must be released as often as it is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static TestUtil;

public class PathGridTests
{
    [Fact]
    public void SampleGridLoadsFromConfigBundleAndAnswersQueries()
    {
        Engine.Clear();
        GameObject scene = LoadSampleGrid();
        Assert.Same(scene.GetComponent<XPathfinder>(), XPathfinder.Instance);
        // Once the pathfinder is built, the config manager no longer holds the grid bytes.
        Assert.Null(ConfigManager.Instance.GetBytes("1001", false));
        // Column 8, row 10 has the id 10 * 16 + 8 = 168.
        Assert.Same(XPathUtil.GetNodeByIndex(8, 10), XPathUtil.GetNodeByID(10 * 16 + 8));
        Assert.Same(XPathUtil.GetNode(108.9f, 210.1f), XPathUtil.GetNodeByID(10 * 16 + 8));
        Assert.True(XPathUtil.IsWalkable(P(108.5f, 210.5f)));
        Assert.False(XPathUtil.IsWalkable(P(108.5f, 209.5f)));
        Assert.Null(XPathUtil.GetNode(99.9f, 205));
        Assert.NotNull(XPathUtil.GetNode(116, 212));
        Assert.True(XPathUtil.IsPKArea(P(114, 201)));
        Assert.False(XPathUtil.IsPKArea(P(101, 201)));
        Assert.True(XPathUtil.IsSecurityArea(P(101, 201)));
        Assert.False(XPathUtil.IsSecurityArea(P(101, 210)));
        Assert.True(XPathUtil.IsRelativeSecurityArea(P(101, 210)));
        // Ground heights come from the grid; outside the grid a point keeps its own y.
        Assert.Equal(2, XPathUtil.GetHitGroundPoint(101.5f, 201.5f).y);
        Assert.Equal(1, XPathUtil.GetHitGroundPoint(105.5f, 205.5f).y);
        Assert.Equal(7, XPathUtil.GetHitGroundPoint(new Vector3(90, 7, 200)).y);

        // CastHitGroundPoint uses physics: a box centred at 2.5 with height 1 has its top at 3,
        // above the grid height.
        Assert.Equal(1, XPathUtil.CastHitGroundPoint(105.5f, 205.5f).y);
        var ground = new GameObject("ground").AddComponent<BoxCollider>();
        ground.transform.position = new Vector3(105, 2.5f, 205);
        ground.size = new Vector3(4, 1, 4);
        Assert.Equal(3, XPathUtil.CastHitGroundPoint(105.5f, 205.5f).y, 3);
        Assert.Same(ground.gameObject, XPathUtil.GetHitGrounded(P(105.5f, 205.5f)));
    }

    [Fact]
    public void GridIsCachedPerSceneAndAnotherSceneReplacesThePathfinder()
    {
        Engine.Clear();
        GameObject scene = LoadSampleGrid();
        XPathfinder first = XPathfinder.Instance;
        // Asking again for the same scene keeps the same pathfinder.
        XPathUtil.InitPathfinder(scene, 1001);
        Assert.Same(first, XPathfinder.Instance);

        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        // Raw grid data written by hand and stored in the scene cache under 1002; the assertions
        // below show its height and its walkable cells.
        w.Write(2); w.Write(1); w.Write(1f); w.Write(0f); w.Write(0f); w.Write(9f);
        w.Write((byte)1); w.Write(0f); w.Write((byte)0); w.Write(0f);
        var bytes = new ByteArrayEx(100);
        bytes.InitBytesArray(ms.ToArray(), (int)ms.Length);
        var other = new XAstarData();
        other.read(bytes);
        XPathUtil.sceneDatas[1002] = other;

        // A different scene destroys the old pathfinder.
        XPathUtil.InitPathfinder(scene, 1002);
        Assert.True(first == null);
        Assert.Equal(1002, XPathfinder.Instance.sceneID);
        Assert.Equal(9, XPathfinder.Instance.DefaultHeight);
        Assert.True(XPathUtil.IsWalkable(P(0.5f, 0.5f)));
        Assert.False(XPathUtil.IsWalkable(P(1.5f, 0.5f)));
        Assert.Null(XPathUtil.GetNode(2.5f, 0.5f));

        // The bytes of 1001 were dropped: only the cache can bring it back.
        XPathUtil.InitPathfinder(scene, 1001);
        Assert.Same(scene.GetComponent<XPathfinder>(), XPathfinder.Instance);
        Assert.Equal(16, XPathfinder.Instance.numCols);
    }

    [Fact]
    public void DynamicObstaclesAreCountedPerNode()
    {
        Engine.Clear();
        LoadSampleGrid();
        var a = new List<XNode>();
        var b = new List<XNode>();
        XPathUtil.SetDynmicObstacle(P(105.5f, 205.5f), 1, a);
        XPathUtil.SetDynmicObstacle(P(106.5f, 205.5f), 1, b);
        Assert.False(XPathUtil.IsWalkable(P(104.5f, 205.5f)));
        // The false argument makes the query ignore dynamic obstacles.
        Assert.True(XPathUtil.IsWalkable(P(104.5f, 205.5f), false));
        // Adds another count to the same node.
        XPathUtil.SetDynmicWalkable(104.5f, 205.5f, false);

        XPathUtil.ClearObstacleNodes(a);
        Assert.Empty(a);
        // After a is cleared, the cell stays blocked by the count set through SetDynmicWalkable,
        // and 105.5 by b.
        Assert.False(XPathUtil.IsWalkable(P(104.5f, 205.5f)));
        Assert.False(XPathUtil.IsWalkable(P(105.5f, 205.5f)));
        Assert.True(XPathUtil.IsWalkable(P(104.5f, 204.5f)));
        // Releasing that count frees the cell.
        XPathUtil.SetDynmicWalkable(104.5f, 205.5f, true);
        Assert.True(XPathUtil.IsWalkable(P(104.5f, 205.5f)));

        // Re-setting b releases its old nodes first; the wall is never counted nor freed.
        XPathUtil.SetDynmicObstacle(P(108.5f, 205.5f), 0, b);
        Assert.True(XPathUtil.IsWalkable(P(106.5f, 205.5f)));
        Assert.Empty(b);
        // A walkable call on a wall cell leaves it blocked.
        XPathUtil.SetDynmicWalkable(108.5f, 205.5f, true);
        Assert.False(XPathUtil.IsWalkable(P(108.5f, 205.5f)));

        XNode free = XPathUtil.GetNode(P(104.5f, 205.5f));
        var err = new StringWriter();
        TextWriter old = Console.Error;
        Console.SetError(err);
        try
        {
            // Releasing a node with no count logs an error and leaves the count at zero.
            XPathUtil.ClearObstacleNodes(new List<XNode> { free });
        }
        finally
        {
            Console.SetError(old);
        }
        Assert.Contains("GridNode setrefcount is zero", err.ToString());
        Assert.Equal(0, free.dynamicSetCount);
        Assert.True(free.walkable);
    }

    [Fact]
    public void LineHelpersStopAtWallsAndMarkFailure()
    {
        Engine.Clear();
        LoadSampleGrid();
        // Looks for the first walkable point past the wall along +x in steps of 1 and lands just
        // past 109.
        Vector3 found = XPathUtil.GetLineWalkablePoint(Vector3.right, P(108.5f, 202.5f), 1);
        Assert.InRange(found.x, 109, 109.06f);
        // From 108.1 in steps of 0.5 nothing is found, and x comes back as float.MaxValue.
        Assert.Equal(float.MaxValue, XPathUtil.GetLineWalkablePoint(Vector3.right, P(108.1f, 202.5f), 0.5f).x);
        // The furthest walkable point before the wall is 107.75; a range of 0.2 returns the start.
        Assert.Equal(107.75f, XPathUtil.GetMaxLineWalkable(Vector3.right, P(105.5f, 202.5f), 10).x, 3);
        Assert.Equal(105.5f, XPathUtil.GetMaxLineWalkable(Vector3.right, P(105.5f, 202.5f), 0.2f).x);
    }

    [Fact]
    public void AroundPointAndMapClamp()
    {
        Engine.Clear();
        LoadSampleGrid();
        // Starting inside the wall, the search finds a walkable point beyond it at ground height
        // 1.
        Vector3 around = XPathUtil.FindAroundWalkablePoint(P(108.5f, 202.5f), Vector3.forward, 5);
        Assert.True(around.x > 109 && XPathUtil.IsWalkable(around));
        Assert.Equal(1, around.y);
        Vector3 ring = P(113.5f, 209.5f);
        // (113.5, 209.5), which no path reaches, comes back unchanged.
        Assert.Equal(ring, XPathUtil.FindAroundWalkablePoint(ring, Vector3.forward, 5));

        // The clamp keeps y and pulls x and z inside the grid.
        Assert.Equal(new Vector3(100, 5, 212), XPathUtil.LimitMapRange(new Vector3(0, 5, 999)));
        Assert.NotNull(XPathUtil.GetNode(XPathUtil.LimitMapRange(new Vector3(150, 0, 150))));
    }

    [Fact]
    public void PathGoesThroughTheGapAndFailsWhenClosedOff()
    {
        Engine.Clear();
        LoadSampleGrid();
        // The unit's own obstacle on its start cell does not block it.
        XPathUtil.SetDynmicWalkable(102.5f, 202.5f, false);
        List<Vector3> path = XPathfinder.Instance.FindPath(P(102.7f, 202.2f), P(114.5f, 202.5f));
        // The start snaps from (102.7, 202.2) to the cell centre at that cell's height.
        Assert.Equal(new Vector3(102.5f, 2, 202.5f), path[0]);
        Assert.Equal(new Vector3(114.5f, 1, 202.5f), path[path.Count - 1]);
        int gap = path.IndexOf(new Vector3(108.5f, 1, 210.5f));
        Assert.True(gap > 0);
        // No cutting past the wall's corners into or out of the gap.
        Assert.Equal(210.5f, path[gap - 1].z);
        Assert.Equal(210.5f, path[gap + 1].z);
        for (int i = 1; i < path.Count; i++)
        {
            // Consecutive points are neighbours, diagonals included, and all are walkable.
            Assert.True(Vector3.Distance(path[i - 1], path[i]) < 1.8f && XPathUtil.IsWalkable(path[i]));
        }
        Assert.Equal(19, path.Count);

        // Both the unreachable point and a wall cell give null.
        Assert.Null(XPathfinder.Instance.FindPath(P(102.5f, 202.5f), P(113.5f, 209.5f)));
        Assert.Null(XPathfinder.Instance.FindPath(P(102.5f, 202.5f), P(108.5f, 205.5f)));
        // Blocking the gap cell cuts the only route.
        XPathUtil.SetDynmicWalkable(108.5f, 210.5f, false);
        Assert.Null(XPathfinder.Instance.FindPath(P(102.5f, 202.5f), P(114.5f, 202.5f)));
    }
}
