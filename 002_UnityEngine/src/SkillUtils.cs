/*
 * Builds outline point lists for skill areas on the ground (rectangle, circle and sector), draws
 * them as red debug lines, and tests whether a point lies inside a rectangle or a sector,
 * measuring on the XZ plane. Every Draw builder clears and refills the same static list and
 * returns it. Each call therefore overwrites the list returned by the previous call, so a caller
 * must copy the points to keep them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUtils
{
    private static List<Vector3> _posList = new List<Vector3>();
    
    public static void DrawPoints(List<Vector3> posList)
    {    
        for(int i=0; i< posList.Count; i++)
        {
            int cur=i+1;
            // The last point joins back to the first, closing the outline. Each line stays for
            // half a second.
            if(cur==posList.Count)
            {
                cur=0;
            }
        Debug.DrawLine(posList[i], posList[cur], Color.red, 0.5f);      
        }
    }

    /// <summary>
    /// Returns scale minus one, so a scale of 3 gives 2.
    /// </summary>
    public static float GetRealRangle(float scale)
    {
        return scale - 1;
    }


    /// <summary>
    /// 画矩形
    /// </summary>
    /// <param name="start">矩形在地上的左边中点</param>
    /// <param name="dir">矩形方向</param>
    /// <param name="width">矩形宽，平行于地面</param>
    /// <param name="height">矩形高，垂直于地面</param>
    public static List<Vector3> DrawRect(Vector3 start, Vector3 dir, float width, float height)
    {
        _posList.Clear();

        // Unlike IsInRect, dir is not flattened here, so a tilted dir tilts the far edge.
        dir.Normalize();

        //宽所指向的方向
        var widthDir = Quaternion.AngleAxis(90, Vector3.up) * dir;
        widthDir.Normalize();

        // With start at the origin, dir +z, width 2 and height 4: p0 (1,0,0), p1 (-1,0,0), p2
        // (1,0,4), p3 (-1,0,4). Listing them as p0, p2, p3, p1 walks around the rectangle.
        Vector3 p0 = start + widthDir * width * 0.5f;
        Vector3 p1 = start - widthDir * width * 0.5f;

        Vector3 p2 = start + widthDir * width * 0.5f + dir * height;
        Vector3 p3 = start - widthDir * width * 0.5f + dir * height;

        _posList.Add(p0);
        _posList.Add(p2);
        _posList.Add(p3);
        _posList.Add(p1);

        return _posList;
    }
    public static List<Vector3> DrawCircle(Vector3 start, int numSegments, float radius)
    {
        _posList.Clear();

        // Makes numSegments+1 points at start.y, so the last point repeats the first. With 4
        // segments the points lie at 0, 90, 180, 270 and 360 degrees.
        float theta = 2.0f * Mathf.PI / numSegments;
        float angle = 0.0f;

        for (int i = 0; i < numSegments + 1; i++)
        {
            float x = start.x + radius * Mathf.Cos(angle);
            float z = start.z + radius * Mathf.Sin(angle);

            _posList.Add(new Vector3(x, start.y, z));
            angle += theta;
        }
        return _posList;
    }

    public static List<Vector3> DrawSector(Vector3 start, Vector3 dir, float angle, float radius)
    {
        if (angle > 360) angle = 360;

        _posList.Clear();

        _posList.Add(start);

        Quaternion rotation = new Quaternion();
        // Vector3.Angle is unsigned, so the sign comes from cross.y. For dir +z the cross y is -1,
        // giving -90, and the y rotation below maps -90 back onto +z.
        float dirAngle = Vector3.Angle(Vector3.right, dir);
        Vector3 cross = Vector3.Cross(Vector3.right, dir);

        if (cross.y < 0) dirAngle *= -1;     //取得当前位置矢量与x轴的角度

        float AngleL = dirAngle - angle * 0.5f;       //左边界线与X轴的角度
        float AngleR = dirAngle + angle * 0.5f;       //右边界线与X轴的角度

        // The arc is sampled every 10 degrees from the left edge. The right edge is reached only
        // when the angle is a multiple of 10, so a 45-degree sector ends 5 degrees short.
        for (float i = AngleL; i <= AngleR; i += 10)   //每10°划分一次
        {
            rotation.eulerAngles = new Vector3(0, i, 0);
            Vector3 newDir = rotation * (new Vector3(radius, 0, 0));  //以X轴
            _posList.Add(newDir + start);
        }

        _posList.Add(start);
        return _posList;

    }

    public static bool IsInRect(Vector3 startPos, Vector3 startDir, Vector3 targetPos, float width, float height)
    {
        startDir.y = 0;
        startDir.Normalize();

        //宽所指向的方向
        var widthDir = Quaternion.AngleAxis(90, Vector3.up) * startDir;
        widthDir.Normalize();

        // The offset is flattened onto XZ, so height differences are ignored.
        Vector3 targetDir = new Vector3(targetPos.x - startPos.x, 0, targetPos.z - startPos.z);
        float forward = Vector3.Dot(targetDir, startDir);   //xz平面投影要计算
        if (forward < 0)
        {
            return false;
        }

        widthDir.Normalize();
        float right = Vector3.Dot(targetDir, widthDir);

        //取绝对值，左右是对称的
        if (forward < 0)
        {
            forward *= -1;
        }
        if (right < 0)
        {
            right *= -1;
        }
        // Inside means no farther ahead than height and no more than half the width to either
        // side.
        return (forward <= height && right <= width * 0.5f);
    }

    public static bool IsInSector(Vector2 startPos, Vector2 startDir, Vector3 targetPos, float RangeAngle, float rIn, float rOut)
    {
        // startPos and startDir must be given as (x, z) to match this mapping of targetPos.
        Vector2 targetPos2 = new Vector2(targetPos.x, targetPos.z);
        float rIn2 = rIn * rIn;
        float rOut2 = rOut * rOut;

        // Squared distances are compared, so no square root is needed.
        float sqrDist = Vector2.SqrMagnitude(startPos - targetPos2);
        // Within a non-negative inner radius the point counts as inside whatever its direction.
        if (rIn >= 0 && sqrDist <= rIn2)
        {
            return true;
        }

        if (sqrDist > rOut2 || (rIn < 0 && sqrDist < rIn2))
        {
            return false;
        }

        if (RangeAngle >= 360) return true;

        Vector2 dirT = targetPos2 - startPos;      //以自己为原点，构建一个坐标，求相对自己的坐标向量

        // Vector2.Angle lies between 0 and 180, so it is tested against half the range: a
        // 90-degree range accepts up to 45 degrees to either side.
        float angle = Vector2.Angle(dirT, startDir);   //求相对自己的坐标向量和自身x轴正方向在初始化默认向量下的夹角 

        if (angle < 0) angle *= -1;     //取绝对值，左右是对称的

        return angle <= RangeAngle * 0.5f;
    }

    /// <summary>
    /// Compares positions on the ground only; heights are dropped.
    /// </summary>
    public static float Dist(Vector3 start, Vector3 end)
    {
        start.y = 0;
        end.y = 0;
        return Vector3.Distance(start, end);
    }

    public static float Dist(float x1, float z1, float x2, float z2)
    {
        Vector2 start = new Vector2(x1, z1);
        Vector2 end = new Vector2(x2, z2);
        return Vector2.Distance(start, end);
    }
}
