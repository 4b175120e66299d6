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

    protected State mState;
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

    public Vector3 position
    {
        get { return default(Vector3); }
    }

    public virtual Vector3 forward
    {
        get { return default(Vector3); }
    }

    public virtual Vector3 eulerAngles
    {
        get { return default(Vector3); }
    }

    public virtual void Reset()
    {
    }

    protected virtual void OnScaleChange()
    {
    }

    protected virtual void OnPositionChange()
    {
    }

    public virtual void SetFaceTarget(Vector3 target, bool smooth, bool isDir = false)
    {
    }

    public virtual void Update(float dt)
    {
    }

    public virtual void OnBodyPartLoaded(BodyPart part)
    {
    }

    public void OnBodyPartVisible(BodyPart part)
    {
    }

    public virtual void OnBeforeRelease()
    {
    }

    public BodyPart GetBodyPart(int bodyType)
    {
        return null;
    }

    public void RemoveBodyPart(BodyPart part)
    {
    }

    public bool OnCheckSetLayer(Transform trans, int layer)
    {
        return false;
    }
}
