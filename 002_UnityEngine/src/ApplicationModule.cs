/*
 * Forwards the module lifecycle to UnitProxyMgr.Instance and passes Unity's frame delta time to
 * its per-frame Update.
 */
using UnityEngine;

/// <summary>The application's module: runs the unit manager.</summary>
public class ApplicationModule : BaseModule
{
    public override void Init()
    {
        UnitProxyMgr.Instance.Init();
    }

    public override void Update()
    {
        UnitProxyMgr.Instance.Update(Time.deltaTime);
    }

    public override void Destroy()
    {
        UnitProxyMgr.Instance.Destroy();
    }
}
