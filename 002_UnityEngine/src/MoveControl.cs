using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves and turns a MoveUnitProxy along a path or a direction.
/// </summary>
public class MoveControl
{
    const float ObstacleRadius = 0.5f;

    public MoveUnitProxy controller;
    public bool isObstacle;
    public float moveSpeed;
    /// <summary>Degrees a second; 0 turns at once.</summary>
    public float turnSpeed;
    public bool autoDirectionByPath;
    public bool isMovePathEnd = true;

    private Vector3 m_TargetDirection;
    private Vector3[] m_Path;
    private int m_Index;
    private bool m_Broadcast;
    private readonly List<XNode> m_ObstacleNodes = new List<XNode>();

    /// <summary>Setting a direction starts a smooth turn toward it (a zero direction is ignored).</summary>
    public Vector3 targetDirection
    {
        get { return m_TargetDirection; }
        set
        {
            if (value != Vector3.zero)
            {
                m_TargetDirection = value;
                hasSmoothTargetDirection = true;
            }
        }
    }

    public bool hasSmoothTargetDirection { get; private set; }

    /// <summary>Drops the pending turn: the target direction becomes the current facing.</summary>
    public void ForceUpdateDir()
    {
        m_TargetDirection = controller.GetBaseForward();
        hasSmoothTargetDirection = false;
    }

    /// <summary>Walks along moveDir as far as the grid is walkable, up to distance.</summary>
    public void SearchPath(Vector3 moveDir, float distance)
    {
        XPathUtil.ClearObstacleNodes(m_ObstacleNodes);
        Vector3 start = controller.position;
        Vector3 end = XPathUtil.GetMaxLineWalkable(moveDir.normalized, start, distance);
        OnPositionChange();
        RunPath(end == start ? null : new[] { end }, true);
    }

    /// <summary>Walks the grid's path to target, leaving out the start's own node and the last cutPathNodeCount nodes.</summary>
    public void SearchPath(Vector3 start, Vector3 target, int cutPathNodeCount)
    {
        XPathUtil.ClearObstacleNodes(m_ObstacleNodes);
        List<Vector3> path = XPathfinder.Instance != null ? XPathfinder.Instance.FindPath(start, target) : null;
        OnPositionChange();
        int count = path == null ? 0 : path.Count - 1 - cutPathNodeCount;
        RunPath(count > 0 ? path.GetRange(1, count).ToArray() : null, true);
    }

    /// <summary>Starts walking path (an empty one stops); the controller hears OnMoveStart, each reached node if isBroadCastPath, and OnMoveEnd.</summary>
    public void RunPath(Vector3[] path, bool isBroadCastPath)
    {
        if (path == null || path.Length == 0)
        {
            StopPath();
            return;
        }
        m_Path = path;
        m_Index = 0;
        m_Broadcast = isBroadCastPath;
        isMovePathEnd = false;
        controller.OnMoveStart();
        HeadToNode();
    }

    /// <summary>Stops where the unit stands, without OnMoveEnd.</summary>
    public void StopPath()
    {
        isMovePathEnd = true;
        m_Path = null;
    }

    /// <summary>An obstacle unit re-marks the grid cells around where it now stands.</summary>
    public void OnPositionChange()
    {
        if (isObstacle)
        {
            XPathUtil.SetDynmicObstacle(controller.position, ObstacleRadius, m_ObstacleNodes);
        }
    }

    public void Update(float dt)
    {
        if (!isMovePathEnd)
        {
            Walk(moveSpeed * dt);
        }
        if (hasSmoothTargetDirection)
        {
            Transform ts = controller.mainTS;
            Quaternion to = Quaternion.LookRotation(m_TargetDirection);
            float angle = Vector3.Angle(ts.forward, m_TargetDirection);
            float t = turnSpeed > 0 && angle > 0 ? turnSpeed * dt / angle : 1;
            ts.rotation = t >= 1 ? to : Quaternion.Slerp(ts.rotation, to, t);
            hasSmoothTargetDirection = t < 1;
        }
    }

    public void EnableObstacle(bool enable)
    {
        isObstacle = enable;
        if (enable)
        {
            OnPositionChange();
        }
        else
        {
            XPathUtil.ClearObstacleNodes(m_ObstacleNodes);
        }
    }

    void Walk(float step)
    {
        Transform ts = controller.mainTS;
        while (!isMovePathEnd && step > 0)
        {
            Vector3 node = m_Path[m_Index];
            Vector3 pos = ts.position;
            float d = Vector3.Distance(pos, node);
            if (d > step)
            {
                ts.position = pos + (node - pos) * (step / d);
                break;
            }
            ts.position = node;
            step -= d;
            m_Index++;
            bool last = m_Index == m_Path.Length;
            if (last)
            {
                StopPath();
            }
            if (m_Broadcast)
            {
                controller.OnMovePathNode(node);
            }
            if (last && isMovePathEnd)
            {
                controller.OnMoveEnd();
            }
            if (isMovePathEnd)
            {
                break;
            }
            HeadToNode();
        }
        OnPositionChange();
    }

    void HeadToNode()
    {
        if (autoDirectionByPath)
        {
            Vector3 dir = m_Path[m_Index] - controller.position;
            dir.y = 0;
            targetDirection = dir.normalized;
        }
    }
}
