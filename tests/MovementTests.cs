/*
 * Tests unit movement, motions, material effects and shadow registration on CombatUnitProxy,
 * driven by calls to Update with a fixed delta. Unit builds an active unit on a new GameObject.
 * BodyUnit adds a body part with a collider and a skinned mesh whose material has brightness 1 and
 * a dissolve colour. Move callbacks are plain delegates, taken from an XLua environment or written
 * as C# lambdas. Grid tests load TestUtil's sample grid, which has a wall between the start cell
 * and the targets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;
using Xunit;
using static TestUtil;

public class MovementTests
{
    static CombatUnitProxy Unit(Vector3 pos)
    {
        var unit = new CombatUnitProxy();
        unit.SetTransform(new GameObject("unit").transform);
        unit.mainTS.position = pos;
        unit.state = BaseUnitProxy.State.ACTIVE;
        return unit;
    }

    // A unit whose body has a collider and a skinned mesh (brightness 1, a dissolve colour).
    static CombatUnitProxy BodyUnit()
    {
        CombatUnitProxy unit = Unit(Vector3.zero);
        unit.AddBodyPart(EM_BODYPART.BODY, -1).SetBodyGameObject(Body(), null);
        return unit;
    }

    static GameObject Body()
    {
        var go = new GameObject("body");
        go.AddComponent<BoxCollider>();
        // No shader is set, because the tests only read material properties.
        var mat = new Material((Shader)null);
        mat.SetFloat("_Brightness", 1);
        mat.SetColor("_DissolveColor", Color.white);
        var mesh = new GameObject("mesh");
        mesh.transform.SetParent(go.transform);
        mesh.AddComponent<SkinnedMeshRenderer>().sharedMaterial = mat;
        return go;
    }

    static void Run(BaseUnitProxy unit, float dt, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            unit.Update(dt);
        }
    }

    /// <summary>
    /// Vectors must match to within 0.001.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => TestUtil.Near(expected, actual, 1e-3f);

    [Fact]
    public void WalksAPathTellingLuaStartNodesAndEnd()
    {
        Engine.Clear();
        CombatUnitProxy unit = Unit(Vector3.zero);
        using var env = new LuaEnv();
        env.DoString(@"log = ''
            function s() log = log .. 'S' end
            function e() log = log .. 'E' end
            function n(v) log = log .. string.format('(%g,%g)', v.x, v.z) end
            function check(x) assert(log == x, log) end");
        unit.lua_OnMoveStart = env.GetGlobalDelegate<Action>("s");
        unit.lua_OnMoveEnd = env.GetGlobalDelegate<Action>("e");
        unit.lua_OnMovePathNode = env.GetGlobalDelegate<Action<Vector3>>("n");

        // Speed 2 along (0,0) to (0,2) to (2,2); the last argument broadcasts each node to Lua.
        unit.MoveByPath(new[] { P(0, 2), P(2, 2) }, 2, 0, true);
        // 0.5 s at speed 2 covers 1 unit of the first leg.
        unit.Update(0.5f);
        Near(P(0, 1), unit.position);
        // The path is 4 long and takes 2 s; the 2.5 s stepped in total end it.
        Run(unit, 0.5f, 4);
        Near(P(2, 2), unit.position);
        // The base forward ends along the last leg, +x.
        Near(Vector3.right, unit.GetBaseForward());
        Assert.True(unit.isMovePathEnd());
        env.GetGlobalDelegate<Action<string>>("check")("S(0,2)(2,2)E");

        // A path that is not broadcast tells only its start and end.
        unit.MoveByPath(new[] { P(2, 0) }, 10, 0);
        Run(unit, 0.5f, 1);
        // Only S and E are added, with no node.
        env.GetGlobalDelegate<Action<string>>("check")("S(0,2)(2,2)ESE");
    }

    [Fact]
    public void WalksToATargetAroundTheWall()
    {
        Engine.Clear();
        LoadSampleGrid();
        CombatUnitProxy unit = Unit(new Vector3(105.5f, 1, 205.5f));
        var nodes = new List<Vector3>();
        unit.lua_OnMovePathNode = nodes.Add;
        // The straight line is walled off, so the path detours through the gap near (108.5,
        // 210.5).
        unit.MoveByTarget(P(111.5f, 205.5f), 5, 0);
        Run(unit, 0.1f, 60);
        Near(new Vector3(111.5f, 1, 205.5f), unit.position);
        Assert.All(nodes, n => Assert.True(XPathUtil.IsWalkable(n)));
        Assert.Contains(nodes, n => n.x > 108 && n.x < 109 && n.z > 210 && n.z < 211);

        // The last nodes can be cut off.
        unit.MoveByTarget(P(114.5f, 205.5f), 5, 0, 1);
        Run(unit, 0.1f, 20);
        Near(new Vector3(113.5f, 1, 205.5f), unit.position);
    }

    [Fact]
    public void WalkAndMotionStopAtTheWallAndTheObstacleFollowsTheUnit()
    {
        Engine.Clear();
        LoadSampleGrid();
        CombatUnitProxy unit = Unit(new Vector3(105.5f, 1, 205.5f));
        int ends = 0;
        unit.lua_OnMoveEnd = () => ends++;
        // Enabling the obstacle blocks the unit's own cell.
        unit.moveControl.EnableObstacle(true);
        Assert.False(XPathUtil.IsWalkable(P(105.5f, 205.5f)));
        // Walking right at speed 10 stops at 107.75, short of the wall, and fires the end callback
        // once.
        unit.MoveByDirection(Vector3.right, 10, 0);
        Run(unit, 0.1f, 5);
        Near(new Vector3(107.75f, 1, 205.5f), unit.position);
        Assert.Equal(1, ends);
        // The obstacle moved to the unit's new cell.
        Assert.True(XPathUtil.IsWalkable(P(105.5f, 205.5f)));
        Assert.False(XPathUtil.IsWalkable(P(107.5f, 205.5f)));
        // Placed back, the obstacle goes with it.
        unit.position = new Vector3(105.5f, 1, 205.5f);
        Assert.True(XPathUtil.IsWalkable(P(107.5f, 205.5f)));
        Assert.False(XPathUtil.IsWalkable(P(105.5f, 205.5f)));
        unit.moveControl.EnableObstacle(false);
        Assert.True(XPathUtil.IsWalkable(P(105.5f, 205.5f)));

        // A motion that may not cross ends at the last walkable point, with its callback.
        bool ended = false;
        // This motion's first two arguments are its speeds, so it goes toward 111.5 at a constant
        // 10.
        unit.BeginMotion(10, 10, 1, false, new Vector3(111.5f, 1, 205.5f), m => ended = true);
        Run(unit, 0.05f, 12);
        Near(new Vector3(107.5f, 1, 205.5f), unit.position);
        Assert.True(ended);
    }

    [Fact]
    public void SmoothTurnReportsThePendingDirectionAndStopWalkHalts()
    {
        Engine.Clear();
        CombatUnitProxy unit = Unit(Vector3.zero);
        // Turns at 90 degrees per second.
        unit.moveControl.turnSpeed = 90;
        // With a smooth turn, forward reports the target direction at once, while the base forward
        // still points along z.
        unit.SetFaceTarget(P(5, 0), true);
        Near(Vector3.right, unit.forward);
        Assert.Equal(90, unit.eulerAngles.y, 3);
        Near(Vector3.forward, unit.GetBaseForward());
        // Half a second turns 45 degrees.
        unit.Update(0.5f);
        Assert.Equal(45, unit.mainTS.eulerAngles.y, 2);
        // 0.6 s exceeds the 45 degrees left, so the turn completes and the pending direction is
        // cleared.
        unit.Update(0.6f);
        Assert.False(unit.moveControl.hasSmoothTargetDirection);
        Near(Vector3.right, unit.GetBaseForward());

        // Setting the angle drops a pending turn.
        unit.SetSmoothAngle(180);
        unit.angle = 0;
        unit.Update(0.5f);
        Near(Vector3.forward, unit.forward);

        int ends = 0;
        unit.lua_OnMoveEnd = () => ends++;
        unit.MoveByPath(new[] { P(0, 10) }, 1, 0);
        unit.Update(1);
        // After 1 s at speed 1, StopWalk leaves the unit at (0,1) with the path marked ended and
        // no end callback.
        unit.StopWalk();
        unit.Update(1);
        Near(P(0, 1), unit.position);
        Assert.True(unit.isMovePathEnd());
        Assert.Equal(0, ends);
    }

    [Fact]
    public void SkillMotionEasesToItsTargetThenCallsBack()
    {
        Engine.Clear();
        CombatUnitProxy unit = Unit(Vector3.zero);
        var ended = new List<MotionControl>();
        // The two speeds are 10 and 0, toward (4,0).
        unit.BeginMotion(10, 0, 1, true, P(4, 0), ended.Add);
        // From 10 to 0 evenly over 4: 0.8 s; at 0.4 s it is 3 along.
        unit.Update(0.4f);
        Near(P(3, 0), unit.position);
        unit.Update(0.4f);
        Near(P(4, 0), unit.position);
        // The callback fires once, and the unit leaves motion.
        Assert.Single(ended);
        Assert.False(unit.IsMotion());
    }

    [Fact]
    public void NewMotionEndsTheRunningOneAndBoundUnitsMoveAlong()
    {
        Engine.Clear();
        CombatUnitProxy unit = Unit(Vector3.zero);
        CombatUnitProxy bound = Unit(P(1, 1));
        var log = new List<string>();
        unit.BeginMotion(2, 2, 1, true, P(10, 0), m => log.Add("a"));
        // The bound unit moves by the same offset: (1,1) plus 2 along x after 1 s at speed 2.
        unit.AddBindMotion(bound);
        unit.Update(1);
        Near(P(3, 1), bound.position);
        // Starting a new motion ends the running one and calls its callback first.
        unit.BeginMotion(2, 2, 1, true, P(2, 2), m => log.Add("b"));
        Assert.Equal(new[] { "a" }, log);
        unit.Update(1);
        // The bound unit stays at (3,1), because the binding ended with the first motion.
        Near(P(3, 1), bound.position);
        Near(P(2, 2), unit.position);
        Assert.Equal(new[] { "a", "b" }, log);

        unit.BeginMotion(2, 2, 1, true, P(0, 0), m => log.Add("c"));
        // EndMotion(false) stops without a callback and leaves the unit in place.
        unit.EndMotion(false);
        unit.Update(1);
        Near(P(2, 2), unit.position);
        Assert.Equal(new[] { "a", "b" }, log);
    }

    [Fact]
    public void FlashGoesUpAndBackDissolveStays()
    {
        Engine.Clear();
        CombatUnitProxy unit = BodyUnit();
        Material mat = unit.mainBodyPart.sceneUnitInfo.materials[0];
        unit.BeginFlicker();
        unit.Update(0.005f);
        // The default flash starts at brightness 15.
        Assert.Equal(15, mat.GetFloat("_Brightness"), 3);
        // One flash at a time.
        unit.BeginFlicker(30);
        unit.Update(0.1f);
        // The request for 30 is ignored while a flash runs; the first flash reads 8 after 0.105 s
        // and is back to 1 after 0.255 s.
        Assert.Equal(8, mat.GetFloat("_Brightness"), 3);
        unit.Update(0.15f);
        Assert.Equal(1, mat.GetFloat("_Brightness"), 3);
        // Once the first flash has ended, a new one starts at 30.
        unit.BeginFlicker(30);
        unit.Update(0.005f);
        Assert.Equal(30, mat.GetFloat("_Brightness"), 3);

        // The dissolve colour is set at once; the amount climbs over 1 s and stays at 1.
        unit.BeginDissolve(Color.red, 1, 1);
        Assert.Equal(Color.red, mat.GetColor("_DissolveColor"));
        unit.Update(0.5f);
        Assert.Equal(0.5f, mat.GetFloat("_DissolveAmount"), 3);
        Run(unit, 0.5f, 3);
        Assert.Equal(1, mat.GetFloat("_DissolveAmount"), 3);
    }

    [Fact]
    public void AttachedMaterialSurvivesBodyReloadAndIsRemoved()
    {
        Engine.Clear();
        string root = Path.Combine(Path.GetTempPath(), "movement-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "fx", "glow"));
        // The glow material is a JSON file in the shipped folder; it loads over the steps that
        // follow.
        File.WriteAllText(Path.Combine(root, "fx", "glow", "glow.mat"), "{\"shader\": \"Glow\", \"properties\": {\"_Power\": 3}}");
        Application.SetPaths(root, Path.Combine(root, "pd"));

        CombatUnitProxy unit = BodyUnit();
        unit.AttachMaterial("fx/glow");
        for (int i = 0; i < 5; i++)
        {
            Engine.Step(0.02f);
        }
        Renderer renderer = unit.mainBodyPart.sceneUnitInfo.renderers[0];
        Assert.Equal(2, renderer.sharedMaterials.Length);
        Material glow = renderer.sharedMaterials[1];
        Assert.Equal(3, glow.GetFloat("_Power"));

        unit.mainBodyPart.SetBodyGameObject(Body(), null);
        renderer = unit.mainBodyPart.sceneUnitInfo.renderers[0];
        // A body reload re-attaches the same material instance.
        Assert.Same(glow, renderer.sharedMaterials[1]);

        unit.DeAttachMaterial();
        Assert.Single(renderer.sharedMaterials);
        Engine.Step(0.02f);
        // Once removed, the material is destroyed on the next step.
        Assert.True(glow == null);
        Directory.Delete(root, true);
    }

    [Fact]
    public void LastUnitToAskIsTheOnlyShadowCaster()
    {
        Engine.Clear();
        ShadowManager shadows = new GameObject("shadows").AddComponent<ShadowManager>();
        CombatUnitProxy a = BodyUnit(), b = BodyUnit();
        a.AddRealTimeShadow(Vector3.down);
        // The later request replaces the earlier one, so only b's collider casts, in b's
        // direction.
        b.AddRealTimeShadow(Vector3.right);
        Collider cb = b.mainBodyPart.collider;
        Assert.Equal(new[] { cb }, shadows.casters);
        Assert.Same(cb.gameObject, shadows.mainCaster);
        Assert.Equal(Vector3.right, shadows.castDir);
        // Releasing b removes its caster and clears the main caster.
        b.Release();
        Assert.Empty(shadows.casters);
        Assert.Null(shadows.mainCaster);

        var ghost = new GameObject("ghost").AddComponent<GhostItem>();
        // Clearing the unit manager destroys ghost items within a step.
        UnitProxyMgr.Instance.Clear();
        Engine.Step(0.02f);
        Assert.True(ghost == null);
    }
}
