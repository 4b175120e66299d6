using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unit proxy base: state, body parts and the main transform's placement.
/// </summary>
public class BaseUnitProxy : ModelProxy
{
    public enum State
    {
        ACTIVE = 0,
        DEACTIVE = 1,
    }

    protected State mState = State.DEACTIVE;
    protected List<BodyPart> mBodyParts = new List<BodyPart>();
    protected BodyPart mMainBodyPart;

    public EM_UNIT_TYPE type;
    public bool isMainUnit;
    public bool isUIRenderMode;

    public BaseUnitProxy()
    {
    }

    public State state
    {
        get { return mState; }
        set { mState = value; }
    }

    public BodyPart mainBodyPart
    {
        get { return mMainBodyPart; }
    }

    public Transform mainTS
    {
        get { return mMainTS; }
    }

    /// <summary>Placing the unit tells OnPositionChange.</summary>
    public Vector3 position
    {
        get { return mMainTS.position; }
        set
        {
            mMainTS.position = value;
            OnPositionChange();
        }
    }

    public virtual Vector3 forward
    {
        get { return mMainTS.forward; }
    }

    public virtual Vector3 eulerAngles
    {
        get { return mMainTS.eulerAngles; }
    }

    /// <summary>Pooled defaults: inactive, not the main unit, not in UI render mode.</summary>
    public virtual void Reset()
    {
        mState = State.DEACTIVE;
        type = EM_UNIT_TYPE.MAIN;
        isMainUnit = false;
        isUIRenderMode = false;
    }

    protected virtual void OnScaleChange()
    {
    }

    protected virtual void OnPositionChange()
    {
    }

    /// <summary>Turns the unit at once to face target (a point, or a direction if isDir) on the ground plane.</summary>
    public virtual void SetFaceTarget(Vector3 target, bool smooth, bool isDir = false)
    {
        Vector3 dir = isDir ? target : target - position;
        dir.y = 0;
        if (dir != Vector3.zero)
        {
            mMainTS.rotation = Quaternion.LookRotation(dir);
        }
    }

    public virtual void Update(float dt)
    {
    }

    /// <summary>Gives the unit a pooled part of bodyType hanging on the part of attachBodyType; BODY is the main part.</summary>
    public BodyPart AddBodyPart(int bodyType, int attachBodyType)
    {
        BodyPart part = PoolManager<BodyPart>.Get();
        part.Reset();
        part.InitBodyPart(bodyType, attachBodyType, this);
        mBodyParts.Add(part);
        if (bodyType == EM_BODYPART.BODY)
        {
            mMainBodyPart = part;
        }
        return part;
    }

    public virtual void OnBodyPartLoaded(BodyPart part)
    {
        foreach (BodyPart p in mBodyParts)
        {
            if (p != part)
            {
                p.OnBodyPartLoaded(part);
            }
        }
    }

    public void OnBodyPartVisible(BodyPart part)
    {
        foreach (BodyPart p in mBodyParts)
        {
            if (p != part)
            {
                p.OnBodyPartVisible(part);
            }
        }
    }

    public virtual void OnBeforeRelease()
    {
    }

    /// <summary>The part of bodyType once its model is there; null before.</summary>
    public BodyPart GetBodyPart(int bodyType)
    {
        return mBodyParts.Find(p => p.bodyType == bodyType && p.mainTS != null);
    }

    /// <summary>Takes the part off the unit; the parts hanging on it fall back to the root.</summary>
    public void RemoveBodyPart(BodyPart part)
    {
        if (mBodyParts.Remove(part))
        {
            if (mMainBodyPart == part)
            {
                mMainBodyPart = null;
            }
            foreach (BodyPart p in mBodyParts)
            {
                p.OnBodyPartRemove(part);
            }
        }
    }

    /// <summary>Layer changes pass over effect-layer nodes and their children.</summary>
    public bool OnCheckSetLayer(Transform trans, int layer)
    {
        return trans.gameObject.layer != LayerMask.NameToLayer("Effect");
    }

    /// <summary>Runs OnBeforeRelease, returns every part to the pool and deactivates the unit.</summary>
    public override void Release()
    {
        OnBeforeRelease();
        for (int i = mBodyParts.Count - 1; i >= 0; i--)
        {
            mBodyParts[i].Release();
        }
        mState = State.DEACTIVE;
        base.Release();
    }
}
