/*
 * Adds movement and shared animation control to a unit. One MoveControl, made in the constructor
 * with this unit as controller, handles path search, path following and smoothed turning. The Move
 * methods set its speeds and start a path, and SetFaceTarget either queues a target direction or
 * turns at once. Animation commands fan out over the body parts, mostly only to READY ones, and
 * are ignored while the unit is DEACTIVE. Update ticks the body parts, then the control, and Lua
 * callbacks report move start, end and each path node.
 */
using FixMath.NET;
using Message.Protocol.EC;
using SkillStruct.SkillData;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using XLua;
using Object = UnityEngine.Object;

public class MoveUnitProxy : BaseUnitProxy
{
    // 移动模块
    protected MoveControl mMoveControl;

    [CSharpCallLua]
    public System.Action lua_OnMoveStart = null;

    [CSharpCallLua]
    public System.Action lua_OnMoveEnd = null;

    [CSharpCallLua]
    public System.Action<Vector3> lua_OnMovePathNode = null;

    public MoveUnitProxy()
        : base() 
    {
        mMoveControl = new MoveControl();
        mMoveControl.controller = this;
    }

    public override void Reset()
    {
        base.Reset();
        // The obstacle flag is cleared for reuse; Release also disables the obstacle.
        mMoveControl.isObstacle = false;
    }

    public MoveControl moveControl
    {
        get
        {
            return mMoveControl;
        }
    }

    protected override void OnScaleChange()
    {
        base.OnScaleChange();
    }

    public void SetSmoothAngle(float angle)
    {
        // Turns the yaw into a direction and queues it as a smooth turn. Example: with x and z
        // angles 0 and angle 90, the direction is about (1, 0, 0).
        SetFaceTarget(Quaternion.Euler(mMainTS.eulerAngles.x, angle, mMainTS.eulerAngles.z) * Vector3.forward, true, true);
    }
    
    public override void SetFaceTarget(Vector3 target, bool smooth, bool isDir = false)
    {
        // Smooth mode only stores a flattened unit direction for MoveControl. For example, target
        // (3, 5, 4) from position (0, 0, 0) gives (0.6, 0, 0.8). Immediate mode turns through the
        // base class and then calls ForceUpdateDir on the control.
        if(smooth)
        {
            Vector3 dir = target;
            if(!isDir)
            {
                dir = target - position;
            }
            dir.y = 0;
            dir.Normalize();
            mMoveControl.targetDirection = dir;
        }
        else
        {
            base.SetFaceTarget(target, smooth, isDir);
            mMoveControl.ForceUpdateDir();
        }
    }

    public override float angle
    {
        set
        {
            base.angle = value;
            // ForceUpdateDir follows every direct change of facing, here as in SetFaceTarget and
            // StopWalk.
            mMoveControl.ForceUpdateDir();
        }
        get
        {
            return base.angle;
        }
    }

    public XNode GetCellNode()
    {
        return XPathUtil.GetNode(position.x, position.z);
    }

    public override Vector3 forward
    {
        get
        {
            // While a smooth turn is pending, facing queries report its target rather than the
            // transform; GetBaseForward returns the transform's own direction.
            if(mMoveControl != null && mMoveControl.hasSmoothTargetDirection)
            {
                return mMoveControl.targetDirection;
            }
            return base.forward;
        }
    }
    
    public override Vector3 eulerAngles
    {
        get
        {
            if(mMoveControl != null && mMoveControl.hasSmoothTargetDirection)
            {
                // Only the yaw of the pending direction is returned, with x and z set to 0.
                return new Vector3(0, GameUtility.GetAngle(Vector3.forward, forward),0);
            }
            else
            {
                return base.eulerAngles;
            }
        }
    }
    public Vector3 GetBaseForward()
    {
        return base.forward;
    }

    public virtual void MoveByDirection(Vector3 moveDir, float moveSpeed, float turnSpeed)
    {
        // Facing is taken from moveDir here and autoDirectionByPath is turned off, whereas
        // MoveByPath and MoveByTarget turn it on.
        mMoveControl.moveSpeed = moveSpeed;
        mMoveControl.turnSpeed = turnSpeed;
        mMoveControl.targetDirection = moveDir;
        mMoveControl.autoDirectionByPath = false;
        mMoveControl.SearchPath(moveDir, 3.0f);
    }

    public virtual void MoveByPath(Vector3[] path, float moveSpeed, float turnSpeed, bool isBroadCastPath = false)
    {
        
        mMoveControl.autoDirectionByPath = true;
        mMoveControl.moveSpeed = moveSpeed;
        mMoveControl.turnSpeed = turnSpeed;

        mMoveControl.RunPath(path, isBroadCastPath);
    }

    public virtual void MoveByTarget(Vector3 target, float moveSpeed, float turnSpeed, int cutPathNodeCount = 0)
    {
        mMoveControl.moveSpeed = moveSpeed;
        mMoveControl.turnSpeed = turnSpeed;
        mMoveControl.autoDirectionByPath = true;
        // The search starts from the current position; cutPathNodeCount is passed through and
        // defaults to 0.
        mMoveControl.SearchPath(position, target, cutPathNodeCount);
        
    }

    public virtual void StopWalk()
    {
        mMoveControl.StopPath();
        mMoveControl.ForceUpdateDir();
    }
    public bool isMovePathEnd()
    {
        return mMoveControl.isMovePathEnd;
    }
    protected override void OnPositionChange()
    {
        base.OnPositionChange();
        mMoveControl.OnPositionChange();
    }

    public virtual void OnMoveEnd()
    {
        if (lua_OnMoveEnd != null)
        {
            lua_OnMoveEnd();
        }
    }

    public virtual void OnMoveStart()
    {
        if(lua_OnMoveStart != null)
        {
            lua_OnMoveStart();
        }
    }

    public virtual void OnMovePathNode(Vector3 node)
    {
        if(lua_OnMovePathNode != null)
            lua_OnMovePathNode(node);
    }    
    
    public virtual void ForceAnimationEnd(int animstate)
    {
        if (state == State.DEACTIVE)
            return;

        // Goes to every part; each part skips itself if frozen.
        foreach (BodyPart part in mBodyParts)
        {
            part.ForceAnimationEnd(animstate);
        }
    }

    public virtual void SetAnimatorTrigger(int animstate, float playSpeed)
    {
        if (state == State.DEACTIVE)
            return;

        foreach (BodyPart part in mBodyParts)
        {
            // Only READY parts get the command, here and in the queue and parameter broadcasts
            // below. ChangePlaySpeed and ForceReady filter differently.
            if (part.state == BodyPart.BodyPartState.READY)
            {
                part.SetAnimatorTrigger(animstate, playSpeed);
            }
        }
    }

    public virtual void SetAnimatorQueueTrigger(List<AnimatorTriggerInfo> triggerInfos)
    {
        if (state == State.DEACTIVE)
            return;

        foreach (BodyPart part in mBodyParts)
        {
            if (part.state == BodyPart.BodyPartState.READY)
            {
                part.SetAnimatorQueueTrigger(triggerInfos);
            }
        }
    }
    public virtual void SetAnimatorQueueTrigger(List<Int32> triggerInfos)
    {
        if (state == State.DEACTIVE)
            return;

        foreach (BodyPart part in mBodyParts)
        {
            if (part.state == BodyPart.BodyPartState.READY)
            {
                part.SetAnimatorQueueTrigger(triggerInfos);
            }
        }
    }
    
    public virtual void SetAnimatorParamter(string paramterName, int value)
    {
        if (state == State.DEACTIVE)
            return;

        foreach (BodyPart part in mBodyParts)
        {
            if (part.state == BodyPart.BodyPartState.READY)
            {
                part.SetAnimatorParamter(paramterName, value);
            }
        }
    }

    public virtual void ChangePlaySpeed(float spd)
    {
        if (state == State.DEACTIVE)
            return;

        // Reaches every part with an animator control, frozen ones included.
        foreach (BodyPart part in mBodyParts)
        {
            if (part.animatorControl != null)
            {
                part.animatorControl.ChangePlaySpeed(spd);
            }
        }
    }

    public virtual void AsyncAnimation()
    {
        if (state == State.DEACTIVE)
            return;

        // The main body part's animator leads, and each other READY part copies it through
        // BodyPart.AsyncAnimation.
        if(mainBodyPart != null)
        {
            foreach (BodyPart part in mBodyParts)
            {
                if(mainBodyPart != part)
                {
                    if(part.state == BodyPart.BodyPartState.READY)
                    {
                        part.AsyncAnimation(mainBodyPart.animatorControl);
                    }
                }
            }
        }
    }

    public virtual bool IsInAnimationState(int anim)
    {
        // Only the main body part is asked.
        return state != State.DEACTIVE && mainBodyPart != null && mainBodyPart.animatorControl != null && mainBodyPart.animatorControl.IsInState(anim);
    }

    public virtual void ForceReady()
    {
        if (state == State.DEACTIVE)
            return;

        foreach (BodyPart part in mBodyParts)
        {
            // Frozen parts keep their current motion; the others go to ready.
            if (part.animatorControl != null && part.state != BodyPart.BodyPartState.FREEZE)
            {
                part.animatorControl.ToReady();
            }
        }
    }

    public override void Update(float dt)
    {
        // Body parts are ticked after the base update and before movement.
        base.Update(dt);
        foreach (BodyPart part in mBodyParts)
        {
            part.Update(dt);
        }

        mMoveControl.Update(dt);
    }

    public override void Release()
    {
        // Lua callbacks are dropped after the base release, so a released instance calls no
        // script.
        base.Release();
        mMoveControl.StopPath();
        mMoveControl.EnableObstacle(false);
        lua_OnMoveEnd = null;
        lua_OnMoveStart = null;
        lua_OnMovePathNode = null;
    }
}
