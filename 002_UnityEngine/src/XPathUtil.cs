/*
 * Static helpers over the current scene's grid pathfinder, XPathfinder.Instance. They set up a
 * pathfinder per scene and look up nodes by grid index, by id or by world XZ. They also give
 * ground height, walkability and area flags, search for walkable points, and manage dynamic
 * obstacles that are counted by reference. InitPathfinder must run first: it attaches the scene's
 * pathfinder, caches the parsed grid data by scene id in sceneDatas, and makes that pathfinder the
 * instance. Most queries give null, false or their input when there is no instance, but
 * GetNodeByID, LimitMapRange and CastHitGroundPoint(float, float) read the instance directly. A
 * node blocked by obstacles becomes walkable again only when its dynamicSetCount falls back to
 * zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XPathUtil
{
    public static Dictionary<int, XAstarData> sceneDatas = new Dictionary<int, XAstarData>();
    public static void InitPathfinder(GameObject mSceneGo, int sceneID)
    {
        XPathfinder pf = mSceneGo.GetComponent<XPathfinder>();
        // A pathfinder left over from another scene is removed immediately, so a new one can be
        // added on the same object in the same call.
        if (pf != null && pf.sceneID != sceneID)
        {
            UnityEngine.Object.DestroyImmediate(pf);
            XPathfinder.Instance = null;
            pf = null;
        }
        if (pf == null)
        {
            pf = mSceneGo.AddComponent<XPathfinder>();
            pf.sceneID = sceneID;
            XPathfinder.Instance = pf;
            XAstarData astarData;
            // Grid data is parsed once per scene id and reused on later visits.
            sceneDatas.TryGetValue(sceneID, out astarData);

            if (astarData == null)
            {
                byte[] bytes = ConfigManager.Instance.GetBytes(sceneID.ToString(), false);
                ByteArrayEx buffer = new ByteArrayEx(10000000);
                buffer.InitBytesArray(bytes, bytes.Length);
                astarData = new XAstarData();

                astarData.read(buffer);
                sceneDatas[sceneID] = astarData;
            }
            pf.ImportAstarData(astarData);
            ShaderManager.RefreshShader(RenderSettings.skybox);
        }
    }

    public static XNode GetNodeByIndex(int x, int z)
    {
        if (XPathfinder.Instance != null)
        {
            return XPathfinder.Instance.GetNode(x, z);
        }
        return null;
    }

    public static XNode GetNodeByID(int id)
    {
        // Ids run row by row: with numCols 100, id 250 gives z 2 and x 50.
        var z = id / XPathfinder.Instance.numCols;
        var x = id - (z * XPathfinder.Instance.numCols);

        return GetNodeByIndex(x, z);
    }

    public static XNode GetNode(float x, float z)
    {
        if (XPathfinder.Instance != null)
        {
            return XPathfinder.Instance.GetNodeByWorldPoint(x, z);
        }
        return null;
    }

    public static Vector3 LimitMapRange(Vector3 pos)
    {
        // The map corners are Vector2 values whose y holds world z. Min and max make the clamp
        // work whichever corner is larger.
        var maxX = Mathf.Max(XPathfinder.Instance.MapStartPosition.x, XPathfinder.Instance.MapEndPosition.x);
        var maxZ = Mathf.Max(XPathfinder.Instance.MapStartPosition.y, XPathfinder.Instance.MapEndPosition.y);
        var minX = Mathf.Min(XPathfinder.Instance.MapStartPosition.x, XPathfinder.Instance.MapEndPosition.x);
        var minZ = Mathf.Min(XPathfinder.Instance.MapStartPosition.y, XPathfinder.Instance.MapEndPosition.y);

        pos.x = Mathf.Clamp(pos.x, minX, maxX);
        pos.z = Mathf.Clamp(pos.z, minZ, maxZ);
        return pos;
    }

    public static XNode GetNode(Vector3 pos)
    {
        return GetNode(pos.x, pos.z);
    }

    //指定位置返回地面位置
    public static Vector3 GetHitGroundPoint(float x, float z)
    {
        if (XPathfinder.Instance != null)
        {
            // Starts from the grid's default height; the node's height then replaces it if the
            // point is on the grid.
            return GetHitGroundPoint(new Vector3(x, XPathfinder.Instance.DefaultHeight, z));
        }
        GLogger.Error("不存在A*数据");
        // With no instance GetNode finds nothing, so the point comes back at exactly this height.
        return GetHitGroundPoint(new Vector3(x, 2000, z));
    }

    public static Vector3 GetHitGroundPoint(Vector3 vec3)
    {
        var node = GetNode(vec3.x, vec3.z);
        if (node != null)
        {
            // A point off the grid comes back unchanged.
            vec3.y = node.yCoord;
        }
        return vec3;
    }

    public static GameObject GetHitGrounded(Vector3 hitPoint)
    {
        // The ray starts 2000 above the point and runs 2500 down, so it checks down to 500 below
        // the point, on the Walkable and Default layers only.
        Vector3 rayPos = new Vector3(hitPoint.x, hitPoint.y + 2000, hitPoint.z);
        RaycastHit hit;
        var layerMask = (1 << LayerMask.NameToLayer("Walkable")) | (1 << LayerMask.NameToLayer("Default"));
        if (Physics.Raycast(rayPos, Vector3.down, out hit, 2500, layerMask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
    //指定位置，返回地板位置的射线检测结果
    public static Vector3 CastHitGroundPoint(Vector3 vec3)
    {
        if (XPathfinder.Instance != null)
        {
            vec3.y = XPathfinder.Instance.DefaultHeight;
            var valid = false;
            // Uses the pathfinder's own ground cast; when that cast is not valid, the grid node
            // height is used instead.
            var result = XPathfinder.Instance.GetHitGroundPoint(vec3, out valid);
            if (!valid)
            {
                return GetHitGroundPoint(vec3);
            }
            return result;
        }

        return vec3;
    }

    public static Vector3 CastHitGroundPoint(float x, float z)
    {
        return CastHitGroundPoint(new Vector3(x, XPathfinder.Instance.DefaultHeight, z));
    }

    public static bool IsWalkable(Vector3 target, bool includeDynamicWalkable = true)
    {
        // A point off the grid, or any point when there is no instance, counts as not walkable.
        XNode node = GetNode(target);
        if (node != null)
        {
            if(includeDynamicWalkable)
            {
                return node.walkable;
            }
            else
            {
                return node.walkable || node.dynamicSetCount > 0;
            }
        }
        return false;
    }

    public static bool IsPKArea(Vector3 target)
    {
        XNode node = GetNode(target);
        return node != null && node.isPK;
    }

    public static bool IsSecurityArea(Vector3 target)
    {
        XNode node = GetNode(target);
        return node != null && node.isSecurity;
    }

    //相对安全区域，玩家可以对怪物发起攻击无效，怪物可以对玩家攻击
    public static bool IsRelativeSecurityArea(Vector3 target)
    {
        XNode node = GetNode(target);
        return node != null && node.isOnlyPlayerSecurity;
    }

    public static Vector3 FindAroundWalkablePoint(Vector3 center, Vector3 fwd, float radius, float stepAngle = 36)
    {
        // The offset is fwd rotated about y, so the ring's radius is the length of fwd. With the
        // default 36 degrees, 11 directions from 0 to 360 are tried before falling back to center.
        for (var i = 0.0f; i <= 360f; i += stepAngle)
        {
            var target = center +  Quaternion.Euler(0, i, 0) * fwd;
            if (IsWalkable(target))
            {
                return GetHitGroundPoint(target);
            }
        }
        return center;
    }

    //获取line上vec3坐标往专属cutDist距离后可移动的坐标点
    public static Vector3 GetLineWalkablePoint(Vector3 dir, Vector3 end, float dist, float cutDist = 0.05f, bool includeDynamicWalkable = true)
    {
        Vector3 result = end;
        // Steps out from end along dir by cutDist up to dist and returns the first walkable point.
        // Failure is marked by x = float.MaxValue, which callers must check for.
        for (float i = cutDist; i <= dist; i += cutDist)
        {
            result = end + dir * i;
            if (IsWalkable(result,includeDynamicWalkable))
            {
                return result;
            }
        }
        result.x = float.MaxValue;
        return result;
    }

    //获取line上vec3坐标往专属cutDist距离，且line上各个坐标点都符合可移动条件

    public static Vector3 GetMaxLineWalkable(Vector3 dir, Vector3 start, float dist, float cutDist = 0.25f,bool includeDynamicWalkable = true)
    {
        Vector3 result = start;
        // Walks forward from start and stops at the first blocked sample. If even the first sample
        // is blocked, start itself is returned.
        for (float i = cutDist; i <= dist; i += cutDist)
        {
            var targetPoint = start + dir * i;
            if (!IsWalkable(targetPoint, includeDynamicWalkable))
            {
                return result;
            }
            result = targetPoint;
        }
        return result;
    }

    public static void SetDynmicObstacle(Vector3 center, float radius, List<XNode> obstacleNodes)
    {
        // The previous cells are released first, so a moving obstacle frees its old area before
        // claiming the new one.
        ClearObstacleNodes(obstacleNodes);

        var startW = center.x - radius;
        var startH = center.z - radius;

        var endW = center.x + radius;
        var endH = center.z + radius;

        var startNode = GetNode(startW, startH);
        var endNode = GetNode(endW, endH);

        // If either corner of the square lies off the grid, nothing is blocked.
        if (startNode != null && endNode != null)
        {
            var startPos = startNode.position;
            var endPos = endNode.position;

            // Samples every 0.5 world units between the corner nodes. A node hit by several
            // samples is counted and listed once per hit, so ClearObstacleNodes undoes exactly the
            // increments made here.
            for (var x = startPos.x; x <= endPos.x; x += 0.5f)
            {
                for (var z = startPos.z; z <= endPos.z; z += 0.5f)
                {
                    var node = GetNode(x, z);
                    if (node != null)
                    {
                        // Static obstacles, which are not walkable and have a zero count, are
                        // skipped, so clearing never opens them.
                        if (node.walkable || node.dynamicSetCount > 0)
                        {
                            node.dynamicSetCount++;
                            if (node.walkable)
                            {
                                node.walkable = false;
                            }
                            obstacleNodes.Add(node);
                        }
                    }
                }
            }
        }
    }

    public static void SetDynmicWalkable(float x, float z, bool walkable)
    {
        XNode node = GetNode(x, z);
        if (node != null)
        {
            // Blocking raises the count; releasing lowers it and reopens the node only when it
            // reaches zero. Releasing a node whose count is already zero does nothing.
            if (!walkable)
            {
                if (node.walkable || node.dynamicSetCount > 0)
                {
                    node.dynamicSetCount++;
                    if (node.walkable)
                    {
                        node.walkable = false;
                    }
                }
            }
            else
            {
                if (node.dynamicSetCount > 0)
                {
                    --node.dynamicSetCount;
                    if (node.dynamicSetCount == 0)
                    {
                        node.walkable = true;
                    }
                }
            }
        }
    }

    public static void ClearObstacleNodes(List<XNode> obstacles)
    {
        if (obstacles != null)
        {
            var count = obstacles.Count;
            for (var i = 0; i < count; i++)
            {
                var node = obstacles[i];
                // An entry whose count is already zero is logged and skipped rather than driving
                // the count below zero.
                if (node.dynamicSetCount == 0)
                {
                    GLogger.Error("GridNode setrefcount is zero");
                    continue;
                }
                node.dynamicSetCount--;
                if (node.dynamicSetCount == 0)
                {
                    node.walkable = true;
                }
            }
            obstacles.Clear();
        }
    }
}
