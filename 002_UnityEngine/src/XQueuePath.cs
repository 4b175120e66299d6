/*
 * Holds a queue path's start and end positions together with a callback that takes a list of
 * points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;


/// <summary>
/// 排队
/// </summary>
public class XQueuePath 
{
    public XQueuePath(Vector3 sPos, Vector3 ePos, Action<List<Vector3>> theRefMethod)
    {
        startPos = sPos;
        endPos = ePos;
        storeRef = theRefMethod;
    }

    /// <summary>
    /// 起点位置
    /// </summary>
    public Vector3 startPos;

    /// <summary>
    /// 终点位置
    /// </summary>
    public Vector3 endPos;

    /// <summary>
    /// Set from the constructor's third argument; the class itself never invokes it.
    /// </summary>
    public Action<List<Vector3>> storeRef;
}
