using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Waits for a bundle's loads (its dependencies first), then runs then once and waits for what it returns (a scene load, or null).</summary>
public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
    readonly List<AssetBundleLoadOperation> m_Loads;
    readonly Func<AsyncOperation> m_Then;
    AsyncOperation m_Next;
    bool m_Loaded;

    public AssetBundleLoadAssetOperation(List<AssetBundleLoadOperation> loads, Func<AsyncOperation> then)
    {
        m_Loads = loads;
        m_Then = then;
    }

    public override bool IsDone()
    {
        if (!m_Loaded && m_Loads.TrueForAll(op => op.IsDone()))
        {
            m_Loaded = true;
            m_Next = m_Then != null ? m_Then() : null;
        }
        return m_Loaded && (m_Next == null || m_Next.isDone);
    }
}
