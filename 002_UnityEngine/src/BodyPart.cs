/*
 * Drives one loaded model piece of a unit. It binds a GameObject with its SceneUnitInfo, animator
 * wrapper and collider, and parents it under a named node of another part or under the owner's
 * root. It also relays animation commands from the owner to the animator and animation events back
 * to the owner. SetBodyGameObject is the entry point after InitBodyPart: it finds the part to
 * attach to, reattaches, then forces the stored standing state onto the animator. Freeze blocks
 * animation commands while Update keeps the current clip running, and Release unregisters from the
 * owner, clears references and returns the instance to PoolManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个模型部件
/// </summary>
public class BodyPart : IAnimationEventHandler
{
    /// <summary>
    /// FREEZE is checked at the top of the animation commands below, so a frozen part ignores them;
    /// RELEASE marks a part already returned to the pool, so Release runs only once.
    /// </summary>
    public enum BodyPartState
    {
        READY = 0,
        FREEZE = 1,//冻结。原有的动作要继续播放
        RELEASE = 2,
    }
    // 主体
    private GameObject mMainBodyGO = null;
    private Transform mMainBodyTS = null;

    private AnimatorControl mAnimatorControl = null; // 动作
    
    private int mBodyType;      // 主体部件的类型
    

    private SceneUnitInfo mSceneUnitInfo = null; 

    private BaseUnitProxy mOwner; // 部件归属

    private Collider mCollider = null;     // 用于点扩展的BOX

    private string mAttachName;       // 挂点节点名称

    private int mAttachBodyType;

    /// <summary>
    /// The part this one hangs under. It is looked up from the owner by mAttachBodyType and
    /// replaced when a matching part loads, becomes visible or is removed.
    /// </summary>
    private BodyPart mAttachBody = null;

    // 透明度
    private float mAlpha;

    // 站立状态
    private int mReadyState;
    private bool mReadyStateChanged = false; // 是否因为关节被冻结而状态变化没有被设置

    private int mMountUpState = 0; // 坐骑动作状态，用于设置RIDE状态站立动画--冲撞会有死循环

    /// <summary>
    /// Set by SetBodyGameObject; true only when an AnimatorControl exists and holds an Animator.
    /// Animation calls check this flag instead of null-checking the control.
    /// </summary>
    private bool mExistAnimator;

    private BodyPartState _state = BodyPartState.READY;
    private bool mVisible = true;

    public bool allowAttach = true;
    /// <summary>
    /// Restores per-use values and flags only; object references and mAttachBodyType are left
    /// alone, and Release clears the references.
    /// </summary>
    public void Reset()
    {
        mAlpha = 1.0f;
        mAttachName = string.Empty;
        mVisible = true;
        mReadyState = AnimatorControl.ANIM_STATE.READY;
        mBodyType = 0;
        mMountUpState = 0;
        allowAttach = true;
        mReadyStateChanged = false;
        mExistAnimator = false;
        _state = BodyPartState.READY;
    }

    public Transform mainTS
    {
        get
        {
            return mMainBodyTS;
        }
    }

    public int bodyType
    {
        get
        {
            return mBodyType;
        }
    }

    public BodyPartState state
    {
        set
        {
            _state = value;
        }
        get
        {
            return _state;
        }
    }

    // 冻结
    public void Freeze()
    {
        _state = BodyPartState.FREEZE;
    }

    /// <summary>
    /// Returning to READY replays a standing-state change recorded while frozen. SwitchReadyState
    /// returned early then and left mReadyStateChanged set.
    /// </summary>
    public void UnFreeze()
    {
        _state = BodyPartState.READY;
        if(mReadyStateChanged)
        {
            SwitchReadyState();
        }
    }

    public BodyPart parent
    {
        get
        {
            return mAttachBody;
        }
    }
    /// <summary>
    /// 是否可见
    /// </summary>
    public bool visible
    {
        get
        {
            return mVisible;
        }
        set
        {
            if (mVisible != value)
            {
                mVisible = value;
                if (mMainBodyGO != null)
                {
                    GameUtility.SetActiveSelf(mMainBodyGO, mVisible);
                    mOwner.OnBodyPartVisible(this);
                }
            }
        }
    }

    // 设置全身骨骼动作
    public void PlayMountUp(int animState)
    {
        // Recorded so SetAnimatorTrigger can tell when the animator sits in this mount state; a
        // successful ReAttach resets it to 0.
        mMountUpState = animState;
        SetAnimatorTrigger(animState, 1.0f);
    }

    /// <summary>
    /// Only a switch back to READY reaches the animator at once. Any other state is stored with
    /// mReadyStateChanged set until SwitchReadyState runs from ReAttach, SetBodyGameObject or
    /// UnFreeze. Example: ChangeReadyState(s), with s not READY, stores s, and the next successful
    /// ReAttach forces it.
    /// </summary>
    public void ChangeReadyState(int readyState)
    {
        if (mReadyState != readyState)
        {
            mReadyState = readyState;
            mReadyStateChanged = true;
            if (mReadyState == AnimatorControl.ANIM_STATE.READY)
            {
                SwitchReadyState();
            }
        }
    }

    /// <summary>
    /// force goes through ForceChangeReadyState, otherwise realReadyState is set on the control.
    /// The pending flag is cleared only when an animator exists, so a change made before the model
    /// loads survives until one does.
    /// </summary>
    public void SwitchReadyState(bool force = false)
    {
        if (_state == BodyPartState.FREEZE)
            return;

        if (existAnimator)
        {
            mReadyStateChanged = false;
            if (force)
            {
                mAnimatorControl.ForceChangeReadyState(mReadyState);
            }
            else
            {
                mAnimatorControl.realReadyState = mReadyState;
            }
        }
    }

    public AnimatorControl animatorControl
    {
        get
        {
            return mAnimatorControl;
        }
    }

    public int attachBodyType
    {
        get
        {
            return mAttachBodyType;
        }
        set
        {
            mAttachBodyType = value;
        }
    }

    public Collider collider
    {
        get
        {
            return mCollider;
        }
    }

    public string attachName
    {
        get
        {
            return mAttachName;
        }

        set
        {
            if (mAttachName != value)
            {
                mAttachName = value;
                ReAttach();
            }
        }
    }

    public SceneUnitInfo sceneUnitInfo
    {
        get
        {
            return mSceneUnitInfo;
        }
    }

    public bool existAnimator
    {
        get
        {
            return mExistAnimator;
        }
    }

    /// <summary>
    /// Stores owner and types only; it must run before SetBodyGameObject, which dereferences
    /// mOwner.
    /// </summary>
    public void InitBodyPart(int bodyType, int attachBodyType, BaseUnitProxy owner)
    {
        this.mOwner = owner;
        this.mBodyType = bodyType;
        this.mAttachBodyType = attachBodyType;
    }
    
    /// <summary>
    /// go must not be null. The AnimatorControl is created once and reused when the model is
    /// swapped. attachName goes straight into the field because ReAttach runs further down anyway.
    /// </summary>
    public void SetBodyGameObject(GameObject go,string attachName)
    {
        if (go != mMainBodyGO)
        {
            mSceneUnitInfo = null;
            mCollider = null;
        }

        this.mAttachName = attachName;
        this.mMainBodyGO = go;
        this.mMainBodyTS = go.transform;

        mSceneUnitInfo = go.GetComponent<SceneUnitInfo>();
        mCollider = go.GetComponentInChildren<Collider>();

        if (mSceneUnitInfo == null)
        {
            mSceneUnitInfo = go.AddComponent<SceneUnitInfo>();
        }


        // && binds tighter than ||, so WEAPON parts get ReplaceXRayShader for any owner type, and
        // BODY parts only when the owner type is MAIN.
        if (mOwner.type == EM_UNIT_TYPE.MAIN && bodyType == EM_BODYPART.BODY || bodyType == EM_BODYPART.WEAPON)
        {
            mSceneUnitInfo.ReplaceXRayShader(mOwner.isMainUnit);
        }
        mSceneUnitInfo.SetUIRenderMode(mOwner.isUIRenderMode);
        if (mSceneUnitInfo.animator != null)
        {
            if(mAnimatorControl == null)
            {
                mAnimatorControl = new AnimatorControl();
            }
            mAnimatorControl.OnAnimatorReady(mSceneUnitInfo.animator, this);
        }
        mExistAnimator = mAnimatorControl != null && mAnimatorControl.animator != null;
        // This lookup may yield null when the parent part is not loaded yet; OnBodyPartLoaded
        // fills it in later.
        mAttachBody = mOwner.GetBodyPart(mAttachBodyType);
        ReAttach();
        mOwner.OnBodyPartLoaded(this);

        /// 用于状态重置，读取后续状态，不保存状态
        SwitchReadyState(true);
    }

    /// <summary>
    /// Rebinds to a part of the matching type and reattaches, so a part left on the owner's root
    /// moves under its parent once that parent is shown.
    /// </summary>
    public virtual void OnBodyPartVisible(BodyPart body)
    {
        if (body.bodyType == mAttachBodyType)
        {
            mAttachBody = body;
            ReAttach();
        }
    }

    /// <summary>
    /// Only the current parent matters; its removal makes ReAttach fall back to the owner's root
    /// transform.
    /// </summary>
    public virtual void OnBodyPartRemove(BodyPart body)
    {
        if (body == mAttachBody)
        {
            mAttachBody = null;
            ReAttach();
        }
    }

    public virtual void OnBodyPartLoaded(BodyPart body)
    {
        if (body.bodyType == mAttachBodyType)
        {
            mAttachBody = body;
            ReAttach();
        }
    }

    /// <summary>
    /// Falls back to the part's own root when no SceneUnitInfo is bound, as before
    /// SetBodyGameObject.
    /// </summary>
    public Transform GetTransformNode(string nodeName)
    {
        if (mSceneUnitInfo != null)
        {
            return mSceneUnitInfo.GetTransformNode(nodeName);
        }
        return mMainBodyTS;
    }

    /// <summary>
    /// 重挂载
    /// </summary>
    public void ReAttach()
    {
        // The part goes under the parent's named node only when allowAttach is set and the parent
        // exists, is visible and is READY. A missing, hidden or frozen parent sends it to the
        // owner's root instead.
        if (mMainBodyGO != null)
        {
            if (allowAttach && mAttachBody != null && mAttachBody.visible && mAttachBody.state == BodyPartState.READY)
            {
                Attach(mAttachBody.GetTransformNode(mAttachName));
                if (mReadyState != AnimatorControl.ANIM_STATE.READY)
                {
                    // 挂载上去代表地板关节的位置发生变化
                    SwitchReadyState(true);
                }
                // Once mounted, the mount state no longer redirects READY triggers in
                // SetAnimatorTrigger.
                mMountUpState = 0;
            }
            else
            {
                Attach(mOwner.mainTS);
            }
        }
    }

    /// <summary>
    /// 将自己挂到父亲上去，OwnerMountControl在动作中挂载与脱载很有用
    /// </summary>
    public void Attach(Transform parent)
    {
        // Reparents only on change, so repeated calls leave local transforms untouched. A non-null
        // parent gets zero position and rotation, unit scale and the parent's layer; null detaches
        // to the scene root with the pose left as is.
        if (mMainBodyTS != null && mMainBodyTS.parent != parent)
        {
            mMainBodyTS.SetParent(parent);
            if (parent != null)
            {
                mMainBodyTS.localPosition = Vector3.zero;
                mMainBodyTS.localRotation = Quaternion.identity;
                mMainBodyTS.localScale = Vector3.one;
                // 层级也需要进行设置
                GameUtility.SetLayer(mMainBodyGO, parent.gameObject.layer, true, mOwner.OnCheckSetLayer);
            }
        }
    }

    //update
    public void Update(float dt)
    {
        // Runs regardless of FREEZE, so the current clip keeps advancing while commands are
        // blocked.
        if (mAnimatorControl != null && existAnimator)
        {
            mAnimatorControl.Update(dt);
        }
    }

    // 骨骼动作同步，神剑就是这样通过code实现
    public void AsyncAnimation(AnimatorControl mainAnimControl)
    {
        if (_state == BodyPartState.FREEZE)
            return;

        // While the main animator is running, the part plays its own real ready state with the
        // speed blend set without smoothing; otherwise it copies the main control's state.
        if (mainAnimControl != null && mainAnimControl.animator != null && existAnimator)
        {
            AnimatorStateInfo stateInfo = mainAnimControl.animator.GetCurrentAnimatorStateInfo(0);
            if (mainAnimControl.IsRun())
            {
                SetAnimatorTrigger(mAnimatorControl.realReadyState, 1.0f);
                mAnimatorControl.SetSpeedBlendMixValueNoSmooth();
            }
            else
            {
                SetAnimatorTrigger(mainAnimControl.state, 1.0f);
            }
        }
    }

    public virtual void ForceAnimationEnd(int animstate)
    {
        if (_state == BodyPartState.FREEZE)
            return;
        if (existAnimator)
        {
            mAnimatorControl.ForceAnimationEnd(animstate);
        }
    }

    public virtual void SetAnimatorTrigger(int animstate, float playSpeed)
    {
        if (_state == BodyPartState.FREEZE)
            return;
        if (existAnimator)
        {
            // When the part stands in a non-READY state and the animator is in the recorded mount
            // state, only a READY trigger has an effect, and it becomes ToReady. Example: with
            // mMountUpState = M and the animator in M, a READY trigger calls ToReady() and a skill
            // trigger does nothing.
            if (mReadyState != AnimatorControl.ANIM_STATE.READY && mMountUpState != 0 && mAnimatorControl.IsInState(mMountUpState))
            {
                //主人在骑乘状态时，主主身进入READY动作将播放骑乘动作
                if (animstate == AnimatorControl.ANIM_STATE.READY)
                {
                    mAnimatorControl.ToReady();
                }
            }
            else
            {
                mAnimatorControl.CleanAnimStateQueue(); // 播放技能的时候，主动清空动作
                mAnimatorControl.SetAnimatorTrigger(animstate, playSpeed);
            }
        }
    }

    public virtual void SetAnimatorQueueTrigger(List<AnimatorTriggerInfo> triggerInfos)
    {
        if (_state == BodyPartState.FREEZE)
            return;
        if (existAnimator)
        {
            mAnimatorControl.SetAnimatorQueueTrigger(triggerInfos);
        }
    }
    public virtual void SetAnimatorQueueTrigger(List<Int32> triggerInfos)
    {
        if (_state == BodyPartState.FREEZE)
            return;
        if (existAnimator)
        {
            mAnimatorControl.SetAnimatorQueueTrigger(triggerInfos);
        }
    }
    public virtual void SetAnimatorParamter(string paramterName, int value)
    {
        if (_state == BodyPartState.FREEZE)
            return;
        // Only parameters the animator declares are written.
        if (existAnimator && mAnimatorControl.HasParamater(paramterName))
        {
            mAnimatorControl.animator.SetInteger(paramterName, value);
        }
    }

    /// <summary>
    /// Both events go straight to the owner; after Release mOwner is null and they are dropped.
    /// </summary>
    public void OnAnimEnd(int animState)
    {
        if (mOwner != null)
        {
            mOwner.OnAnimEnd(animState);
        }
    }
    public void OnAnimationKeyEvent(string strArg)
    {
        if (mOwner != null)
        {
            mOwner.OnAnimationKeyEvent(strArg);
        }
    }

    // 透明度
    public float alpha
    {
        set
        {
            // Equal values skip the material writes; ModifyAlpha sets _Alpha only on materials
            // that declare it.
            if (mAlpha != value)
            {
                mAlpha = value;
                ModifyAlpha();
            }
        }

        get
        {
            return mAlpha;
        }
    }

    protected void ModifyAlpha()
    {
        if (mSceneUnitInfo != null)
        {
            if(mSceneUnitInfo.materials != null)
            {
                for (int i = 0; i < mSceneUnitInfo.materials.Count; i++)
                {
                    if(mSceneUnitInfo.materials[i].HasProperty("_Alpha"))
                    {
                        mSceneUnitInfo.materials[i].SetFloat("_Alpha", mAlpha);
                    }
                }
            }  
        }
    }

    public void Release()
    {
        // The RELEASE check makes a second call a no-op. The owner is told first, while mOwner is
        // still set; then references are cleared and the instance goes back to the pool.
        if (_state != BodyPartState.RELEASE)
        {
            mOwner.RemoveBodyPart(this);
            _state = BodyPartState.RELEASE;
            if (mAnimatorControl != null)
            {
                mAnimatorControl.Destroy();
            }
            mAttachBody = null;
            mCollider = null;
            mMainBodyGO = null;
            mMainBodyTS = null;
            mSceneUnitInfo = null;
            mOwner = null;
            mAttachName = string.Empty;
            PoolManager<BodyPart>.Release(this);
        }
    }

}
