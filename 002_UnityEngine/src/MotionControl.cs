using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A timed motion (e.g. a skill dash) of a unit toward a target position, its speed changing evenly
/// from speed to endSpeed; bound units move along by the same amount.
/// </summary>
public class MotionControl
{
    public delegate void OnMotionEnd(MotionControl motion);

    public bool active;
    public float speed;
    public float endSpeed;
    public BaseUnitProxy executor;
    public Vector3 targetPos;
    /// <summary>When false the motion ends at the edge of the grid's (static) walkable cells.</summary>
    public bool crossNotWalkable;

    private OnMotionEnd m_OnEnd;
    private readonly List<BaseUnitProxy> m_Binds = new List<BaseUnitProxy>();
    private Vector3 m_Start;
    private Vector3 m_Dir;
    private float m_Duration;
    private float m_Time;

    /// <summary>Stops the motion where it is; the end callback runs once, if callBack.</summary>
    public void End(bool callBack)
    {
        if (!active)
        {
            return;
        }
        active = false;
        OnMotionEnd onEnd = m_OnEnd;
        m_OnEnd = null;
        m_Binds.Clear();
        if (callBack && onEnd != null)
        {
            onEnd(this);
        }
    }

    public void Reset()
    {
        active = false;
        m_OnEnd = null;
        m_Binds.Clear();
        executor = null;
        m_Time = 0;
    }

    public void SetEndCallback(OnMotionEnd callback)
    {
        m_OnEnd = callback;
    }

    public void Start()
    {
        m_Start = executor.position;
        Vector3 offset = targetPos - m_Start;
        m_Dir = offset.normalized;
        m_Duration = 2 * offset.magnitude / (speed + endSpeed);
        m_Time = 0;
        active = true;
    }

    public void AddBindMotion(BaseUnitProxy target)
    {
        m_Binds.Add(target);
    }

    public void OnUpdate(float dt)
    {
        if (!active)
        {
            return;
        }
        m_Time = Mathf.Min(m_Time + dt, m_Duration);
        Vector3 pos = m_Time >= m_Duration ? targetPos : m_Start + m_Dir * (speed * m_Time + (endSpeed - speed) * m_Time * m_Time / (2 * m_Duration));
        bool blocked = !crossNotWalkable && !XPathUtil.IsWalkable(pos, false);
        if (!blocked)
        {
            Vector3 delta = pos - executor.position;
            Move(executor, pos);
            foreach (BaseUnitProxy unit in m_Binds)
            {
                Move(unit, unit.position + delta);
            }
        }
        if (blocked || m_Time >= m_Duration)
        {
            End(true);
        }
    }

    static void Move(BaseUnitProxy unit, Vector3 pos)
    {
        unit.mainTS.position = pos;
        MoveUnitProxy mover = unit as MoveUnitProxy;
        if (mover != null)
        {
            mover.moveControl.OnPositionChange();
        }
    }
}
