/*
 * Drives the asset-bundle loader against bundles laid out as plain folders in a temp tree, with sa
 * as the shipped copy and pd as the cache. Init writes a manifest in which b depends on c, plus
 * four bundles whose single text asset holds the upper-cased bundle name. It then runs
 * LoaderManager.Initialize as a coroutine. Tests queue loads, step the engine in 0.02 s frames and
 * check callbacks, progress values and what AssetBundleManager still holds. Dispose turns async
 * loading back on, because some tests switch it off, and deletes the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests : IDisposable
{
    /// <summary>
    /// The GUID makes the tree unique; xUnit creates a fresh instance for each test, so no two
    /// tests share folders.
    /// </summary>
    readonly string m_Root = Path.Combine(Path.GetTempPath(), "loading-" + Guid.NewGuid().ToString("N"));
    string Shipped => Path.Combine(m_Root, "sa");
    string Cache => Path.Combine(m_Root, "pd");

    public void Dispose()
    {
        // A static setting; it is put back so a test that disabled it does not affect the next
        // one.
        AssetBundleManager.BundleLoadAssetAsync = true;
        Directory.Delete(m_Root, true);
    }

    static void Write(string folder, string bundle, string file, string text)
    {
        Directory.CreateDirectory(Path.Combine(folder, bundle));
        File.WriteAllText(Path.Combine(folder, bundle, file), text);
    }

    static void Steps(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Step(0.02f);
        }
    }

    // Bundles ui/a, b (depends on c), c, d in the shipped folder; the loader initialised.
    LoaderManager Init()
    {
        Application.SetPaths(Shipped, Cache);
        Write(Shipped, "manifest", "manifest.txt", "b: c\n");
        foreach (string b in new[] { "ui/a", "b", "c", "d" })
        {
            // The asset is named after the last path part: ui/a holds a.txt with the text UI/A.
            Write(Shipped, b, Path.GetFileName(b) + ".txt", b.ToUpper());
        }
        LoaderManager lm = LoaderManager.Instance;
        lm.StartCoroutine(lm.Initialize());
        Steps(3);
        return lm;
    }

    static string Text(LoadedAssetBundle ab)
    {
        // "null" stands for a failed load in the string assertions.
        return ab == null ? "null" : ab.GetAsset<TextAsset>().text;
    }

    [Fact]
    public void LoadsAListInOrderThenUnloadsIt()
    {
        Engine.Clear();
        LoaderManager lm = Init();
        var items = new List<string>();
        var progress = new List<float>();
        LoadedAssetBundle first = null;
        // The first callback takes the first bundle; the item callback runs for each bundle with
        // the args + and records whether c is loaded at that moment.
        LoadTaskItem task = lm.Load(new List<string> { "ui/a", "b", "d" }, (ab, args) => first = ab,
            (ab, args) => items.Add(Text(ab) + args + (AssetBundleManager.GetLoadedAssetBundle("c") != null)), "+");
        task.OnAssetLoadProgress += progress.Add;
        Steps(15);

        // c loads only as b's dependency, so it is absent while ui/a loads and present for b and
        // d, which proves the list runs in order.
        Assert.Equal(new[] { "UI/A+False", "B+True", "D+True" }, items);
        Assert.Equal("ui/a", first.assetBundleName);
        Assert.Equal(0f, progress[0]);
        Assert.Equal(1f, progress[progress.Count - 1]);
        // With three bundles, progress moves in thirds.
        Assert.Contains(1f / 3, progress);
        for (int i = 1; i < progress.Count; i++)
        {
            Assert.True(progress[i] >= progress[i - 1]);
        }
        // When the list is done its bundles are unloaded; the == check uses Unity's
        // destroyed-object comparison.
        Assert.True(first.assetBundle == null);
        Assert.Null(AssetBundleManager.GetLoadingAssetBundle("c"));
    }

    [Fact]
    public void TwoTasksAtOnceAndAMissingBundleGivesNull()
    {
        Engine.Clear();
        LoaderManager lm = Init();
        var items = new List<string>();
        string done = "";
        // missing has no folder, so its item callback gets null and the list goes on to d.
        lm.Load(new List<string> { "missing", "d" }, (ab, args) => done += Text(ab), (ab, args) => items.Add(Text(ab)));
        lm.Load("b", (ab, args) => done += Text(ab));
        lm.Load("ui/a", (ab, args) => done += Text(ab));
        TextWriter err = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        // After one frame, c is loading for b while ui/a, queued third, has not started.
        Steps(1);
        Assert.NotNull(AssetBundleManager.GetLoadingAssetBundle("c"));
        Assert.Null(AssetBundleManager.GetLoadingAssetBundle("ui/a"));
        Steps(15);
        Console.SetError(err);

        Assert.Equal(new[] { "null", "D" }, items);
        // The list's first callback receives its first bundle, missing, which puts null between B
        // and UI/A.
        Assert.Equal("BnullUI/A", done);
        // The failure is logged with the full shipped path.
        Assert.Contains(Path.Combine(Shipped, "missing") + " is not a valid asset bundle.", log.ToString());
    }

    [Fact]
    public void ShaderBundleLoadsInTwoStepsAndKeepsItsShaders()
    {
        Engine.Clear();
        LoaderManager lm = Init();
        // The shader file's text is the shader name that ShaderManager registers.
        Write(Shipped, ResUrl.ShaderPath, "toon.shader", "Game/Toon");
        var progress = new List<float>();
        lm.Load(ResUrl.ShaderPath, null).OnAssetLoadProgress += progress.Add;
        Steps(10);

        // A shader bundle reports two steps, so progress reads 0, 0.5, 1.
        Assert.Equal(new[] { 0f, 0.5f, 1f }, progress.GetRange(0, 3));
        Assert.Equal("Game/Toon", ShaderManager.Find("Game/Toon").name);
        var mat = new Material(ShaderManager.Find("Game/Toon"));
        ShaderManager.RefreshShader(mat);
        Assert.Equal("Game/Toon", mat.shader.name);

        // Loaded at once, the bundle's shaders are kept too, over one of the same name from before.
        string old = Path.Combine(m_Root, "old");
        Write(m_Root, "old", "toon.shader", "Game/Sync");
        // A shader of the same name is loaded from a separate bundle first; the registry must end
        // up holding the one from the shader bundle.
        Shader before = AssetBundle.LoadFromFile(old).LoadAsset<Shader>("toon");
        Write(Shipped, ResUrl.ShaderPath, "toon.shader", "Game/Sync");
        AssetBundleManager.BundleLoadAssetAsync = false;
        lm.Load(ResUrl.ShaderPath, null);
        Steps(10);
        Assert.NotSame(before, ShaderManager.Find("Game/Sync"));
        Assert.Equal("Game/Sync", ShaderManager.Find("Game/Sync").name);
    }

    [Fact]
    public void SceneTaskLoadsItsScene()
    {
        Engine.Clear();
        LoaderManager lm = Init();
        Write(Shipped, "scenes/city", "city.txt", "");
        var old = new GameObject("old");
        LoadedAssetBundle done = null;
        // Setting sceneName on the returned task makes it load a scene as well as the bundle.
        lm.Load("scenes/city", (ab, args) => done = ab).sceneName = "scenes/city";
        Steps(10);

        // The scene load destroys the object old, while the loader itself survives.
        Assert.True(old == null);
        Assert.True(lm != null);
        Assert.Equal("scenes/city", done.assetBundleName);
        Assert.Null(AssetBundleManager.GetLoadingAssetBundle("scenes/city"));

        // The pooled task, reused for a bundle that is missing, is no scene task any more.
        lm.Load("missing", (ab, args) => done = ab);
        Steps(10);
        // A null done shows that the reused task reported the missing bundle and no stale scene
        // result.
        Assert.Null(done);
    }

    [Fact]
    public void SyncPathLoadsAtOnceAsyncOverFrames()
    {
        Engine.Clear();
        LoaderManager lm = Init();
        foreach (bool async in new[] { true, false })
        {
            AssetBundleManager.BundleLoadAssetAsync = async;
            // start is the first frame stepped; the callback records its frame, or 100 frames more
            // if the text is wrong.
            int start = Time.frameCount + 1, at = 0;
            lm.Load(new List<string> { "b" }, null, (ab, args) => at = Time.frameCount + (Text(ab) == "B" ? 0 : 100));
            Steps(6);
            // Async loading finishes after the first stepped frame and sync loading by it; both
            // finish within three frames.
            Assert.Equal(async, at > start);
            Assert.True(at < start + 4);
        }
    }

    [Fact]
    public void UnloadIsCountedWithDependencies()
    {
        Engine.Clear();
        Init();
        AssetBundleManager.BundleLoadAssetAsync = false;
        // b is loaded twice and c once, directly; each load of b also references its dependency c.
        AssetBundleManager.LoadAssetAsync("b", "b", typeof(UnityEngine.Object), new List<AssetBundleLoadOperation>(), false);
        AssetBundleManager.LoadAssetAsync("c", "c", typeof(UnityEngine.Object), new List<AssetBundleLoadOperation>(), false);
        AssetBundleManager.LoadAssetAsync("b", "b", typeof(UnityEngine.Object), new List<AssetBundleLoadOperation>(), false);

        // The first unload only lowers b's count.
        AssetBundleManager.UnloadAssetBundle("b");
        Assert.NotNull(AssetBundleManager.GetLoadedAssetBundle("b"));
        AssetBundleManager.UnloadAssetBundle("b");
        Assert.Null(AssetBundleManager.GetLoadedAssetBundle("b"));
        // c outlives both releases of b because of its own direct load.
        Assert.Equal("C", Text(AssetBundleManager.GetLoadedAssetBundle("c")));
        AssetBundleManager.UnloadAssetBundle("c");
        Assert.Null(AssetBundleManager.GetLoadingAssetBundle("c"));
    }

    [Fact]
    public void CacheFolderTakesPrecedence()
    {
        Engine.Clear();
        LoaderManager lm = Init();
        Write(Cache, "ui/a", "a.txt", "cached");
        var items = new List<string>();
        // loadFromCacheOrWebServer makes this task read pd first, where ui/a has a cached copy.
        lm.Load(new List<string> { "ui/a", "d" }, null, (ab, args) => items.Add(Text(ab))).loadFromCacheOrWebServer = true;
        Steps(10);
        // A task without the flag reads the shipped copy.
        lm.Load(new List<string> { "ui/a" }, null, (ab, args) => items.Add(Text(ab)));
        Steps(10);

        Assert.Equal(new[] { "cached", "D", "UI/A" }, items);
    }
}
