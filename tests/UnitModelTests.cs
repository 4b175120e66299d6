/*
 * Drives a unit proxy and its body parts through the engine. The tests cover parts hanging on each
 * other's mount nodes, pooling on release, trigger and queue playback, freeze and mount-up rules,
 * material gathering with shader swaps, and the proxy manager's activation and game-object pool.
 * Every test begins with Engine.Clear, directly or through NewUnit, so no state carries over
 * between tests. Time moves through Engine.Step and the unit's own Update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;
using Xunit;

public class UnitModelTests
{
    /// <summary>
    /// Records every animation end it is told about and counts its updates, so tests can check
    /// callback order and how often the manager ticks it.
    /// </summary>
    class TestUnit : StoryUnitProxy
    {
        public List<int> ends = new List<int>();
        public int updates;
        public override void OnAnimEnd(int animState) { ends.Add(animState); }
        public override void Update(float dt) { base.Update(dt); updates++; }
    }

    /// <summary>
    /// Set by each LoadShaders call and used for every placeholder material.
    /// </summary>
    static Shader s_Role;

    // Loads a shader bundle ("Role" and its x-ray twin) from a temp folder.
    static void LoadShaders()
    {
        // A GUID in the folder name gives every call its own new folder.
        string dir = Path.Combine(Path.GetTempPath(), "unitshaders" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "role.shader"), "Role");
        File.WriteAllText(Path.Combine(dir, "rolexray.shader"), "Role_XRay");
        ShaderManager.Init(AssetBundle.LoadFromFile(dir).LoadAllAssets());
        s_Role = Shader.Find("Role");
    }

    // A placeholder model: animator (optional) on the root, a skinned mesh, a mount node, an effect child.
    static GameObject Model(string name, bool animator = true)
    {
        var go = new GameObject(name);
        if (animator)
        {
            // The "weapon" integer is declared here, so later parameter sets can reach it. "nope"
            // is never declared.
            go.AddComponent<Animator>().SetInteger("weapon", 0);
        }
        var mesh = new GameObject("mesh");
        mesh.transform.SetParent(go.transform);
        mesh.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(s_Role);
        new GameObject("mount").transform.SetParent(go.transform);
        var fx = new GameObject("fx");
        // The effect child keeps the Effect layer even when the unit's layer is pushed onto the
        // model.
        fx.layer = LayerMask.NameToLayer("Effect");
        fx.AddComponent<MeshRenderer>().sharedMaterial = new Material(s_Role);
        fx.transform.SetParent(go.transform);
        return go;
    }

    static TestUnit NewUnit()
    {
        Engine.Clear();
        LoadShaders();
        var unit = new TestUnit();
        unit.SetTransform(new GameObject("unit").transform);
        // The unit is marked ACTIVE directly so Frame can tick it without the manager.
        unit.state = BaseUnitProxy.State.ACTIVE;
        return unit;
    }

    static void Frame(BaseUnitProxy unit, float dt)
    {
        // Engine time always advances before the unit's own update in each frame.
        Engine.Step(dt);
        unit.Update(dt);
    }

    [Fact]
    public void PartsHangOnMountWhileVisibleAndReturnToPoolOnRelease()
    {
        var unit = NewUnit();
        // The weapon names BODY as its parent part. The body's -1 means it has no parent, and it
        // becomes mainBodyPart.
        BodyPart weapon = unit.AddBodyPart(EM_BODYPART.WEAPON, EM_BODYPART.BODY);
        BodyPart body = unit.AddBodyPart(EM_BODYPART.BODY, -1);
        GameObject bodyGo = Model("body");
        // Layer 9 on the unit root is copied onto an attached part's mesh but not onto its effect
        // child.
        unit.mainTS.gameObject.layer = 9;
        weapon.SetBodyGameObject(Model("sword", false), "mount");
        // Loaded before the body, the sword hangs on the unit until the body is there.
        Assert.Same(unit.mainTS, weapon.mainTS.parent);
        Assert.Equal(9, weapon.mainTS.Find("mesh").gameObject.layer);
        body.SetBodyGameObject(bodyGo, null);
        Transform mount = bodyGo.transform.Find("mount");
        Assert.Same(body, unit.mainBodyPart);
        Assert.Same(unit.mainTS, body.mainTS.parent);
        Assert.Same(mount, weapon.mainTS.parent);
        Assert.Equal(9, weapon.mainTS.Find("mesh").gameObject.layer);
        Assert.Equal(LayerMask.NameToLayer("Effect"), weapon.mainTS.Find("fx").gameObject.layer);

        // Hiding the body parks the weapon back on the unit root, and showing the body mounts it
        // again.
        body.visible = false;
        Assert.Same(unit.mainTS, weapon.mainTS.parent);
        body.visible = true;
        Assert.Same(mount, weapon.mainTS.parent);

        // The body goes into the pool first and the weapon later, through unit.Release, yet Get
        // hands back the weapon first: the pool is last in, first out.
        body.Release();
        Assert.Null(unit.mainBodyPart);
        Assert.Same(unit.mainTS, weapon.mainTS.parent);
        unit.Release();
        Assert.Null(unit.GetBodyPart(EM_BODYPART.WEAPON));
        Assert.Same(weapon, PoolManager<BodyPart>.Get());
        Assert.Same(body, PoolManager<BodyPart>.Get());
    }

    [Fact]
    public void TriggerAndQueuePlayToTheirEndsAndKeyEventsReachLua()
    {
        var unit = NewUnit();
        BodyPart body = unit.AddBodyPart(EM_BODYPART.BODY, -1);
        body.SetBodyGameObject(Model("body"), null);
        AnimatorControl control = body.animatorControl;

        // After 0.3 s the unit is still in state 5. By 0.6 s it has ended, OnAnimEnd has received
        // 5 and the control is back at READY.
        unit.SetAnimatorTrigger(5, 2f);
        Frame(unit, 0.3f);
        Assert.True(unit.IsInAnimationState(5));
        Frame(unit, 0.3f);
        Assert.Equal(new[] { 5 }, unit.ends);
        Assert.Equal(AnimatorControl.ANIM_STATE.READY, control.state);

        // After one second the queue has moved on to 7. After another second both ends have been
        // reported in order and the control is back at READY.
        unit.SetAnimatorQueueTrigger(new List<int> { 6, 7 });
        Frame(unit, 1f);
        Assert.Equal(7, control.state);
        Frame(unit, 1f);
        Assert.Equal(new[] { 5, 6, 7 }, unit.ends);
        Assert.Equal(AnimatorControl.ANIM_STATE.READY, control.state);

        // The key event sent to the animator's object is passed on to the Lua delegate, and check
        // asserts inside Lua that "hit" arrived. The using statement disposes the Lua environment
        // when the test ends.
        using var env = new LuaEnv();
        env.DoString("function onKey(a) key = a end function check(s) assert(key == s) end");
        unit.lua_OnAnimationKeyEvent = env.GetGlobalDelegate<Action<string>>("onKey");
        control.animator.gameObject.SendMessage("OnAnimationKeyEvent", "hit");
        env.GetGlobalDelegate<Action<string>>("check")("hit");
    }

    [Fact]
    public void SceneUnitInfoGathersModelMaterialsAndSwapsShaders()
    {
        var unit = NewUnit();
        // Both flags are set before the model attaches, so the gathered materials get the X-ray
        // shader and the ON_UI keyword.
        unit.isMainUnit = true;
        unit.isUIRenderMode = true;
        GameObject go = Model("body");
        var trail = new GameObject("trail");
        trail.AddComponent<TrailRenderer>().sharedMaterial = new Material(s_Role);
        trail.transform.SetParent(go.transform);
        Material shared = go.transform.Find("mesh").GetComponent<Renderer>().sharedMaterial;

        // Only the skinned mesh counts as a renderer. The trail is left out and the fx child is
        // kept as a body effect. The one gathered material is a copy, so the shared material keeps
        // "Role".
        unit.AddBodyPart(EM_BODYPART.BODY, -1).SetBodyGameObject(go, null);
        SceneUnitInfo info = unit.mainBodyPart.sceneUnitInfo;
        Assert.Single(info.renderers);
        Assert.Equal(new[] { go.transform.Find("fx").gameObject }, info.bodyEffects);
        Material m = Assert.Single(info.materials);
        Assert.NotSame(shared, m);
        Assert.Equal("Role_XRay", m.shader.name);
        Assert.True(m.IsKeywordEnabled("ON_UI"));
        Assert.Equal("Role", shared.shader.name);

        // Both switches act on the same copied material, restoring "Role" and removing ON_UI.
        info.ReplaceXRayShader(false);
        info.SetUIRenderMode(false);
        Assert.Equal("Role", m.shader.name);
        Assert.False(m.IsKeywordEnabled("ON_UI"));
    }

    [Fact]
    public void ManagerActivatesBetweenFramesAndPoolsGameObjects()
    {
        Engine.Clear();
        UnitProxyMgr mgr = UnitProxyMgr.Instance;
        mgr.Init();
        var unit = new TestUnit();
        unit.SetTransform(new GameObject("unit").transform);
        // Activating twice does not double the ticks. The Update just after deactivation does not
        // tick the unit, and the next one after reactivation does, so the count is 3.
        mgr.ActiveProxy(unit);
        mgr.ActiveProxy(unit);
        mgr.Update(0.1f);
        mgr.Update(0.1f);
        Assert.Equal(2, unit.updates);
        mgr.DeActiveProxy(unit);
        mgr.Update(0.1f);
        mgr.ActiveProxy(unit);
        mgr.Update(0.1f);
        Assert.Equal(3, unit.updates);

        GameObject go = mgr.GetGameObject();
        var child = new GameObject("child");
        child.transform.SetParent(go.transform);
        go.transform.SetParent(new GameObject("scene").transform);
        // Putting an object back deactivates it and unparents it. Getting one returns that same
        // object, active again.
        mgr.PutGameObject(go);
        Assert.False(go.activeSelf);
        Assert.Null(go.transform.parent);
        Assert.Same(go, mgr.GetGameObject());
        Assert.True(go.activeSelf);

        // With maxProxyCount at 0 the pool takes nothing more, so the object is destroyed on the
        // next engine step. Its child is detached first and survives; destroyed objects compare
        // equal to null.
        UnitProxyMgr.maxProxyCount = 0;
        mgr.PutGameObject(go);
        UnitProxyMgr.maxProxyCount = 100;
        Engine.Step(0.1f);
        Assert.True(go == null);
        Assert.True(child != null && child.transform.parent == null);
    }

    [Fact]
    public void FreezeRideNoAnimatorAndNodeCache()
    {
        var unit = NewUnit();
        // The rider's parent is part 2, which has no model yet.
        BodyPart rider = unit.AddBodyPart(EM_BODYPART.BODY, 2);
        rider.SetBodyGameObject(Model("rider"), "mount");
        AnimatorControl control = rider.animatorControl;

        // A non-ready ready state waits for unfreeze; a change made while frozen is applied on unfreeze.
        rider.ChangeReadyState(4);
        Assert.Equal(0, control.realReadyState);
        rider.UnFreeze();
        Assert.Equal(4, control.realReadyState);
        rider.Freeze();
        rider.ChangeReadyState(AnimatorControl.ANIM_STATE.READY);
        // While frozen, trigger 8 leaves the state at READY and the ready-state change waits; on
        // unfreeze realReadyState becomes 0.
        rider.SetAnimatorTrigger(8, 1f);
        Assert.Equal(4, control.realReadyState);
        Assert.Equal(AnimatorControl.ANIM_STATE.READY, control.state);
        rider.UnFreeze();
        Assert.Equal(0, control.realReadyState);

        // During mount-up only READY gets through, to the ready state; the ride state comes with the mount.
        rider.ChangeReadyState(5);
        // Mount-up plays 6 and ignores trigger 7. Only READY gets through, landing on 0 rather
        // than the pending 5.
        rider.PlayMountUp(6);
        rider.SetAnimatorTrigger(7, 1f);
        Assert.Equal(6, control.state);
        rider.SetAnimatorTrigger(AnimatorControl.ANIM_STATE.READY, 1f);
        Assert.Equal(0, control.state);
        GameObject horse = Model("horse", false);
        // Part 2 has no parent. Once its model attaches, the rider hangs on the horse's mount
        // node, the pending 5 takes effect and triggers pass again.
        unit.AddBodyPart(2, -1).SetBodyGameObject(horse, null);
        Assert.Same(horse.transform.Find("mount"), rider.mainTS.parent);
        Assert.Equal(5, control.state);
        rider.SetAnimatorTrigger(7, 1f);
        Assert.Equal(7, control.state);

        // The horse has no animator: commands pass it by; undeclared parameters are not set.
        BodyPart horsePart = unit.GetBodyPart(2);
        Assert.False(horsePart.existAnimator);
        // These unit-level calls skip the animator-less horse and all land on the rider's
        // animator.
        unit.SetAnimatorTrigger(9, 1f);
        unit.ChangePlaySpeed(2f);
        unit.SetAnimatorParamter("weapon", 3);
        unit.SetAnimatorParamter("nope", 3);
        Assert.Equal(9, control.state);
        Assert.Equal(2f, control.animator.speed);
        Assert.Equal(3, control.animator.GetInteger("weapon"));
        Assert.DoesNotContain(control.animator.parameters, p => p.name == "nope");

        // Node lookups are cached, misses too.
        SceneUnitInfo info = horsePart.sceneUnitInfo;
        // A null name returns the model root.
        Assert.Same(horse.transform, info.GetTransformNode(null));
        Assert.Null(info.GetTransformNode("late"));
        new GameObject("late").transform.SetParent(horse.transform);
        // The earlier miss for "late" is cached, so the child added afterwards is not found.
        Assert.Null(info.GetTransformNode("late"));
    }
}
