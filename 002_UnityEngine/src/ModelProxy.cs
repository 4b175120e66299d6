/*
 * Minimal animation event handler around one transform. Key events go to an optional Lua callback,
 * end events are ignored, and angle reads or writes the yaw; SetTransform must run before angle is
 * used.
 */
using System;
using UnityEngine;
using XLua;

public class ModelProxy : IAnimationEventHandler
{
    [CSharpCallLua]
    public System.Action<string> lua_OnAnimationKeyEvent = null;

    // 主体
    public Transform mMainTS;

    public void SetTransform(Transform trans)
    {
        mMainTS = trans;
    }

    public virtual void OnAnimationKeyEvent(string args)
    {
        if (lua_OnAnimationKeyEvent != null)
        {
            lua_OnAnimationKeyEvent(args);
        }
    }

    public virtual void OnAnimEnd(Int32 animState)
    {

    }

    public virtual float angle
    {
        set
        {
            // Writes only a changed yaw and keeps the x and z angles.
            if (value != mMainTS.eulerAngles.y)
            {
                mMainTS.eulerAngles = new Vector3(mMainTS.eulerAngles.x, value, mMainTS.eulerAngles.z);
            }
        }
        get
        {
            return mMainTS.eulerAngles.y;
        }
    }

    public virtual void Release()
    {
        lua_OnAnimationKeyEvent = null;
        mMainTS = null;
    }
}
