/*
 * Boots the game from a fresh GameMain on a cleared engine, stepping frames while capturing
 * console output, then checks the root UI, the alert, the loading screen and the SDK callback.
 * Other tests flip static ApplicationConfig flags to check three things: a pending app version
 * stops boot before Lua, release and test builds keep different log levels, and lifecycle calls
 * reach a module in order. A last test checks the low-memory report sent over HTTP. Static state
 * changed by a test is restored in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests
{
    /// <summary>
    /// The title the loading screen shows once progress reaches 1; the pending-version test expects
    /// a different, in-progress title instead.
    /// </summary>
    const string k_Done = "资源加载完毕，祝您游戏愉快";

    class RecordingModule : BaseModule
    {
        public readonly List<string> calls = new List<string>();
        public override void OnApplicationFocus() { calls.Add("focus"); }
        public override void OnApplicationLostFocus() { calls.Add("lostFocus"); }
        public override void OnApplicationQuit() { calls.Add("quit"); }
        public override void Destroy() { calls.Add("destroy"); }
    }

    static GameMain NewGameMain()
    {
        // Engine.Clear drops objects left by earlier tests, so each GameMain boots alone.
        // SDKCallBack goes on the same object first, and the boot test later reads
        // SDKCallBack.instance.
        Engine.Clear();
        var go = new GameObject("GameMain");
        go.AddComponent<SDKCallBack>();
        return go.AddComponent<GameMain>();
    }

    // Runs frames until the console shows Lua's first Update (or 300 frames); returns the console text.
    static string RunBoot()
    {
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            NewGameMain();
            // The whole log is searched every frame, and the loop stops on the first frame that
            // prints the line. 300 frames of 1/30 s cap a stuck boot at 10 simulated seconds.
            for (int i = 0; i < 300 && !log.ToString().Contains("LUA: game started"); i++)
            {
                Engine.Step(1 / 30f);
            }
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    static Text MainTitle(UIGameLoading loading)
    {
        return loading.transform.Find("LoadingBG/mainTitle").GetComponent<Text>();
    }

    [Fact]
    public void AwakeBootsToLuaUpdateWithRootUIAndFinishedLoadingScreen()
    {
        Screen.SetResolution(1280, 720, true);
        Assert.Contains("LUA: game started", RunBoot());
        Assert.Equal(Vector2.one, UIRoot.lowLayerRT.anchorMax);
        Assert.Equal(Vector2.zero, UIRoot.npcDialogueLayerRT.offsetMin);
        Assert.Equal("StoryLayer", UIRoot.storyLayer.name);
        Assert.Equal(1f, UIRoot.canvasScaler.matchWidthOrHeight);
        Assert.False(UIAlert.instance.gameObject.activeSelf);
        var loading = UIRoot.uiRoot.GetComponentInChildren<UIGameLoading>();
        Assert.Equal(1f, loading.progress);
        Assert.Equal(k_Done, MainTitle(loading).text);
        Assert.True(SDKCallBack.instance.allowHandleSDKInitFailure);
        Engine.Quit();
    }

    [Fact]
    public void PendingNewAppVersionStopsAfterRootUI()
    {
        // Static flag read during boot; the finally block resets it so later tests boot through to
        // Lua.
        ApplicationConfig.hasNewAppVersion = true;
        try
        {
            Assert.DoesNotContain("LUA:", RunBoot());
        }
        finally
        {
            ApplicationConfig.hasNewAppVersion = false;
        }
        var loading = UIRoot.uiRoot.GetComponentInChildren<UIGameLoading>();
        Assert.Equal("正在加载资源（此过程不消耗流量）", MainTitle(loading).text);
    }

    [Fact]
    public void ReleaseBuildsDropInfoAndTestBuildsOnlyDebug()
    {
        NewGameMain();
        // isTestApp starts false, so this first GameMain is a release build with both Debug and
        // Info masked. The second GameMain is created after the flag is set and masks Debug only.
        Assert.Equal(LogLevel.All & ~(LogLevel.Debug | LogLevel.Info), BaseLogger.currentLogLevels);
        ApplicationConfig.isTestApp = true;
        try
        {
            NewGameMain();
            Assert.Equal(LogLevel.All & ~LogLevel.Debug, BaseLogger.currentLogLevels);
        }
        finally
        {
            ApplicationConfig.isTestApp = false;
        }
    }

    [Fact]
    public void PauseResumeAndQuitReachTheModules()
    {
        var module = new RecordingModule();
        NewGameMain().RegisterModule(module);
        Engine.Pause(true);
        Engine.Pause(false);
        Engine.Quit();
        // Pause(true) arrives as lost focus and Pause(false) as focus, and Quit sends quit before
        // destroy.
        Assert.Equal(new[] { "lostFocus", "focus", "quit", "destroy" }, module.calls);
    }

    [Fact]
    public void LowMemoryReportIsPostedToTheApmAddress()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint to build
        // the report address.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        ApplicationConfig.apmUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/apm";
        try
        {
            NewGameMain().OnLowMemory();
            using TcpClient client = listener.AcceptTcpClient();
            // A read that waits more than 5 s throws, so a missing request fails the test instead
            // of hanging it.
            client.ReceiveTimeout = 5000;
            NetworkStream stream = client.GetStream();
            var request = new StringBuilder();
            var buffer = new byte[4096];
            // One Read may return only part of the request, so reading goes on until a fixed
            // percent-encoded sequence has arrived.
            while (!request.ToString().Contains("%E6%B8%B8%E6%88%8F"))
            {
                request.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
            }
            string text = WebUtility.UrlDecode(request.ToString());
            Assert.StartsWith("POST /apm", text);
            Assert.Contains("id=1601&msg=触发次数：1 ", text);
        }
        finally
        {
            ApplicationConfig.apmUrl = "";
            listener.Stop();
        }
    }
}
