/*
 * Ticks the active unit proxies each frame and pools bare GameObjects for reuse. Activation is
 * deferred: ActiveProxy queues a proxy, and the next Update moves it into the active list.
 * DeActiveProxy only changes the state, and Update then drops the proxy after that frame's pass.
 * Init must run before any other call, because it creates the lists and the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class UnitProxyMgr : Singleton<UnitProxyMgr>
{
    public static int maxProxyCount = 100;

    List<BaseUnitProxy> activeList; //实际执行中的列表
    List<BaseUnitProxy> waitActiveList; //等待开始执行的列表
    List<BaseUnitProxy> waitDeActiveList; //等待停止执行列表
    

    Queue<GameObject> mGameObjectPool;
    /// <summary>
    /// Tracks the number of objects held in mGameObjectPool.
    /// </summary>
    int mGameObjectCount;

    public void Init()
    {
        activeList = new List<BaseUnitProxy>();
        waitActiveList = new List<BaseUnitProxy>();
        waitDeActiveList = new List<BaseUnitProxy>();
        mGameObjectPool = new Queue<GameObject>();
        mGameObjectCount = 0;
    }

    public GameObject GetGameObject()
    {
        GameObject go;
        if (mGameObjectCount > 0)
        {
            mGameObjectCount--;
            go = mGameObjectPool.Dequeue();
            go.SetActive(true);
            return go;
        }
        go = new GameObject();
        // New objects survive scene loads, so pooled objects outlive the scene that used them.
        GameObject.DontDestroyOnLoad(go);
        return go;
    }

    public void PutGameObject(GameObject go)
    {
        if (go == null) return;
        // The pool is capped at maxProxyCount. Beyond that the object is destroyed, and its
        // children are detached first so they are not destroyed along with it.
        if (mGameObjectCount >= maxProxyCount)
        {
            go.transform.DetachChildren();
            GameObject.Destroy(go);
        }
        else
        {
            mGameObjectCount++;
            mGameObjectPool.Enqueue(go);
            go.SetActive(false);
            // Pooled objects sit inactive at the root with no parent.
            go.transform.SetParent(null);
        }
    }

    public void ActiveProxy(BaseUnitProxy proxy) 
    {
        if(proxy.state == BaseUnitProxy.State.ACTIVE)
        {
            GLogger.Error("重复激活行为代理");
            return;
        }
        // The state is set at queue time, so a second activation before the next Update is
        // rejected.
        proxy.state = BaseUnitProxy.State.ACTIVE;
        waitActiveList.Add(proxy);
    }

    public void DeActiveProxy(BaseUnitProxy proxy) 
    {
        proxy.state = BaseUnitProxy.State.DEACTIVE;
    }

    public void Destroy()
    {
        // One last Update settles the pending lists before every active proxy is released. The
        // lists themselves are not emptied.
        Update(Time.deltaTime);
        for (int i = 0; i < activeList.Count; ++i)
        {
            activeList[i].Release();
        }
    }

    public void Clear()
    {
        GhostItem.ClearAll();
    }

    public void Update(float dt)
    {
        while(waitActiveList.Count > 0)
        {
            BaseUnitProxy proxy = waitActiveList[0];
            waitActiveList.RemoveAt(0);
            if (!activeList.Contains(proxy)) activeList.Add(proxy);
        }
        // The count is fixed before the loop; activation during ticks goes to waitActiveList, not
        // to this list.
        int count = activeList.Count;
        for (int i = 0; i < count; ++i)
        {
            var proxy = activeList[i];
            if(proxy.state == BaseUnitProxy.State.ACTIVE)
            {
                proxy.Update(dt);
            }
            else
            {
                // Removal is deferred until after the loop so that activeList does not shift while
                // it is being walked.
                waitDeActiveList.Add(proxy);
            }
        }
        while (waitDeActiveList.Count > 0)
        {
            activeList.Remove(waitDeActiveList[0]);
            waitDeActiveList.RemoveAt(0);
        }
    }

}
