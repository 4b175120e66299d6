using UnityEngine;
using Xunit;

/// <summary>What several test classes share.</summary>
static class TestUtil
{
    /// <summary>A point on the ground plane.</summary>
    public static Vector3 P(float x, float z)
    {
        return new Vector3(x, 0, z);
    }

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected.x},{expected.y},{expected.z} got {actual.x},{actual.y},{actual.z}");
    }

    // Sample scene 1001: 16 x 12 cells of 1 from (100, 200); wall at x 108 with a gap at z 210;
    // a closed ring around cell (13, 9); PK at x >= 112, z < 204; safe (height 2) at x < 104, z < 204;
    // players-only safe at x < 104, z >= 208; other heights 1.
    /// <summary>Loads the shipped grid of scene 1001 through the config bundle, as the program does, onto a new scene object.</summary>
    public static GameObject LoadSampleGrid()
    {
        XPathUtil.sceneDatas.Clear();
        bool loaded = false;
        LoaderManager.Instance.Load(ResUrl.ConfigPath, (ab, args) => { ConfigManager.Instance.Init(); loaded = true; });
        // Ten frames: the task also unloads its bundle, as it does at boot.
        for (int i = 0; i < 10; i++)
        {
            Engine.Step(0.02f);
        }
        Assert.True(loaded);
        Assert.Null(AssetBundleManager.GetLoadedAssetBundle(ResUrl.ConfigPath));
        var scene = new GameObject("scene");
        XPathUtil.InitPathfinder(scene, 1001);
        return scene;
    }
}
