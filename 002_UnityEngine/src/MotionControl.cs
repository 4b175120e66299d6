using UnityEngine;

/// <summary>
/// A timed motion (e.g. a skill dash) of a unit toward a target position.
/// </summary>
public class MotionControl
{
    public delegate void OnMotionEnd(MotionControl motion);

    public bool active;
    public float speed;
    public float endSpeed;
    public BaseUnitProxy executor;
    public Vector3 targetPos;
    public bool crossNotWalkable;

    public void End(bool callBack)
    {
    }

    public void Reset()
    {
    }

    public void SetEndCallback(OnMotionEnd callback)
    {
    }

    public void Start()
    {
    }

    public void AddBindMotion(BaseUnitProxy target)
    {
    }

    public void OnUpdate(float dt)
    {
    }
}
