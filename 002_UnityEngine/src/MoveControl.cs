using UnityEngine;

/// <summary>
/// Moves and turns a MoveUnitProxy along a path or a direction.
/// </summary>
public class MoveControl
{
    public MoveUnitProxy controller;
    public bool isObstacle;
    public Vector3 targetDirection;
    public bool hasSmoothTargetDirection;
    public float moveSpeed;
    public float turnSpeed;
    public bool autoDirectionByPath;
    public bool isMovePathEnd;

    public void ForceUpdateDir()
    {
    }

    public void SearchPath(Vector3 moveDir, float distance)
    {
    }

    public void SearchPath(Vector3 start, Vector3 target, int cutPathNodeCount)
    {
    }

    public void RunPath(Vector3[] path, bool isBroadCastPath)
    {
    }

    public void StopPath()
    {
    }

    public void OnPositionChange()
    {
    }

    public void Update(float dt)
    {
    }

    public void EnableObstacle(bool enable)
    {
    }
}
