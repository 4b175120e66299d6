/*
 * Exercises the root UI's loading screen, wait overlay and alert dialog. Each test builds a scene
 * from the shipped bundle, presses buttons with synthetic pointer clicks and advances the engine
 * clock. BuildRoot clears the engine and points prefs at a temp folder, so tests share only
 * statics such as BaseLogger.openDebugger and s_Calls, which each test resets or overwrites. The
 * debug gesture is a run of taps on Btn_debug1, one tap on Btn_debug2, then a short step. A saved
 * choice is read back after a rebuild to show that it persists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LoadingScreenTests
{
    /// <summary>
    /// Prefs folder under the system temp directory, shared by every test here; BuildRoot deletes
    /// it unless told to keep it.
    /// </summary>
    static readonly string s_Prefs = Path.Combine(Path.GetTempPath(), "LoadingScreenTests");

    // A fresh scene with the root UI built from the shipped bundle; prefs live in a temp dir.
    static void BuildRoot(bool clearPrefs = true)
    {
        Engine.Clear();
        // Deleting the folder makes a run start with no saved debugger choice; passing false keeps
        // it, which is how these tests simulate a restart.
        if (clearPrefs && Directory.Exists(s_Prefs))
        {
            Directory.Delete(s_Prefs, true);
        }
        Application.SetPaths(null, s_Prefs);
        // With the replacement cleared, InitRootUI keeps the loading view from the root bundle;
        // the replacement test sets this static and clears it again at its end.
        UIRoot.replaceLoadingAsset = null;
        UIRoot.InitRootUI(Asset("ui/uiroot"));
    }

    static GameObject Asset(string bundle)
    {
        // The asset is named after the last path part, so ui/uiroot loads the asset uiroot from
        // the bundle file at streamingAssetsPath/ui/uiroot.
        return AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundle)).LoadAsset<GameObject>(Path.GetFileName(bundle));
    }

    static GameObject Find(string path)
    {
        // Paths are relative to the Layers child; a path that does not exist throws, because
        // .gameObject is then read from a null Transform.
        return UIRoot.uiRoot.transform.Find("Layers/" + path).gameObject;
    }

    static void Click(string path, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // ExecuteEvents sends the click straight to the object's click handlers without any
            // raycast, so the button never has to be hit on screen.
            ExecuteEvents.Execute(Find(path), new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        }
    }

    const string k_View = "TopLayer/GameLoading/";

    /// <summary>
    /// taps1 defaults to three; 0 sends only the closing tap, which counts only if three taps came
    /// earlier, and 4 shows that extra taps spoil the gesture.
    /// </summary>
    static void Gesture(int taps1 = 3)
    {
        Click(k_View + "Btn_debug1", taps1);
        Click(k_View + "Btn_debug2");
        // A short step runs after the taps, before any test reads the flag.
        Engine.Step(0.1f);
    }

    [Fact]
    public void DebugGestureFlipsSavedChoiceThatSurvivesARestart()
    {
        BuildRoot();
        UIGameLoading.Show();
        Gesture();
        Assert.True(BaseLogger.openDebugger);
        // The static is cleared by hand, so the true seen after the rebuild must come from the
        // saved prefs.
        BaseLogger.openDebugger = false;
        BuildRoot(false);
        Assert.True(BaseLogger.openDebugger);
        UIGameLoading.Show();
        // A second gesture flips the choice back and stores it as the string false.
        Gesture();
        Assert.False(BaseLogger.openDebugger);
        Assert.Equal("false", PlayerPrefs.GetString("openDebugScreen", ""));
    }

    [Fact]
    public void GestureMissesAfterTheWindowOrWithExtraTaps()
    {
        BuildRoot();
        UIGameLoading.Show();
        // Three taps, then 2.6 s of frames: a closing tap this late no longer completes the
        // gesture.
        Click(k_View + "Btn_debug1", 3);
        Engine.Step(1.5f);
        Engine.Step(1f);
        Engine.Step(0.1f);
        Gesture(0);
        Assert.False(BaseLogger.openDebugger);
        // After a further 3 s pause, four taps plus the closing tap also miss, so the tap count
        // has to be exactly three.
        Engine.Step(3f);
        Engine.Step(0.1f);
        Gesture(4);
        Assert.False(BaseLogger.openDebugger);
    }

    [Fact]
    public void ShowResetsBackgroundAndCountersOnlyWhenHidden()
    {
        BuildRoot();
        var bg = Find(k_View + "BG").GetComponent<Image>();
        // A Show from hidden puts back the default sprite named loadingBG.
        UIGameLoading.Show("a{0}");
        Assert.Equal("loadingBG", bg.sprite.name);
        // The sprite is cleared and three taps are made while the view is shown; a second Show on
        // the visible view keeps both, as the null sprite and the gesture finished by one closing
        // tap below prove.
        bg.sprite = null;
        Click(k_View + "Btn_debug1", 3);
        UIGameLoading.Show("b{0}");
        Assert.Null(bg.sprite);
        Gesture(0);
        Assert.True(BaseLogger.openDebugger);
        // These three taps are made before Close, so a Show from hidden should drop them.
        Click(k_View + "Btn_debug1", 3);
        UIGameLoading.Close();
        Assert.False(Find("TopLayer/GameLoading").activeSelf);
        UIGameLoading.Show();
        Assert.Equal("loadingBG", bg.sprite.name);
        // The counters were reset, so a lone closing tap completes nothing and the flag keeps the
        // true set earlier.
        Gesture(0);
        Assert.True(BaseLogger.openDebugger);
    }

    [Fact]
    public void ModesPickTheirBackgroundsAndProgressDisplay()
    {
        BuildRoot();
        // Mode 1 writes a whole percent into the title: 0.456 gives 45, so the fraction is cut
        // off, not rounded.
        UIGameLoading.Show("a{0}%", 1);
        UIGameLoading.SetProgress(0.456f);
        Assert.Equal("a45%", Find(k_View + "LoadingBG1/mainTitle1").GetComponent<Text>().text);
        // Zero progress is raised to 0.01 on the bar's x scale.
        UIGameLoading.SetProgress(0);
        Assert.Equal(0.01f, Find(k_View + "LoadingBG1/bar1").transform.localScale.x);
        // Order is LoadingBG1, LoadingBG, BG: mode 1 shows the first panel, the default mode the
        // second, and both keep BG.
        Assert.Equal(new[] { true, false, true }, Shown());
        UIGameLoading.Show("b{0}%");
        UIGameLoading.SetProgress(0.5f);
        Assert.Equal("b50%", Find(k_View + "LoadingBG/mainTitle").GetComponent<Text>().text);
        Assert.Equal(0.5f, Find(k_View + "LoadingBG/bar").transform.localScale.x);
        Assert.Equal(new[] { false, true, true }, Shown());
        // Mode 2 hides all three panels, yet the component still stores the progress raised to
        // 0.01.
        UIGameLoading.Show("c", 2);
        UIGameLoading.SetProgress(0);
        Assert.Equal(0.01f, Find("TopLayer/GameLoading").GetComponent<UIGameLoading>().progress);
        Assert.Equal(new[] { false, false, false }, Shown());
    }

    static bool[] Shown()
    {
        // Panel visibility in a fixed order, compared as a whole array by the mode test.
        return new[] { Find(k_View + "LoadingBG1").activeSelf, Find(k_View + "LoadingBG").activeSelf, Find(k_View + "BG").activeSelf };
    }

    [Fact]
    public void ReplacementLoadingViewTakesTheOriginalsPlace()
    {
        Engine.Clear();
        UIRoot.replaceLoadingAsset = Asset("ui/uiloading");
        // The replacement supplies the size and the original slot supplies the position, as the
        // combined assertion below checks.
        UIRoot.replaceLoadingAsset.GetComponent<RectTransform>().sizeDelta = new Vector2(7, 8);
        GameObject root = Asset("ui/uiroot");
        root.transform.Find("Layers/TopLayer/GameLoading").GetComponent<RectTransform>().anchoredPosition = new Vector2(5, 6);
        UIRoot.InitRootUI(root);
        // One frame is stepped before the swapped view is inspected.
        Engine.Step(0.1f);
        var rt = Find("TopLayer/GameLoading").GetComponent<RectTransform>();
        Assert.Equal(new[] { new Vector2(7, 8), new Vector2(5, 6) }, new[] { rt.sizeDelta, rt.anchoredPosition });
        UIGameLoading.Show();
        Assert.True(Find("TopLayer/GameLoading").activeSelf);
        // Cleared so that later tests build the stock loading view.
        UIRoot.replaceLoadingAsset = null;
    }

    [Fact]
    public void WaitLoadingShowsTextAndCloses()
    {
        BuildRoot();
        UIWaitLoading.Show("wait");
        Assert.Equal("wait", Find("TopLayer/WaitLoading").GetComponent<Text>().text);
        UIWaitLoading.Close();
        Assert.False(Find("TopLayer/WaitLoading").activeSelf);
    }

    const string k_Alert = "TipLayer/AlertPanel/";
    /// <summary>
    /// Handler calls logged as "flag args isTogOn"; each alert test clears the list first.
    /// </summary>
    static readonly List<string> s_Calls = new List<string>();

    static void Record(int flag, object args, bool isTogOn)
    {
        s_Calls.Add(flag + " " + args + " " + isTogOn);
    }

    [Fact]
    public void AlertShowsTextsAndAPressCallsTheHandlerOnce()
    {
        BuildRoot();
        s_Calls.Clear();
        // OK and CANCEL combine as bit flags; the trailing arguments are the button labels, the
        // args object passed to the handler and a false flag, with which the panel's Image stays
        // disabled.
        UIAlert.Alert("msg", "title", UIAlert.OK | UIAlert.CANCEL, Record, "yes", "no", "x", false);
        Assert.Equal("title msg yes no", string.Join(" ", new[] { "Title", "Content", "OKButton", "CancelButton" }.Select(n => Find(k_Alert + n).GetComponent<Text>().text)));
        Assert.False(Find("TipLayer/AlertPanel").GetComponent<Image>().enabled);
        Click(k_Alert + "OKButton");
        // The OK press calls the handler exactly once, with flag 1, the args object x and the
        // toggle off, and then hides the panel.
        Assert.Equal(new[] { "1 x False" }, s_Calls);
        Assert.False(Find("TipLayer/AlertPanel").activeSelf);
    }

    [Fact]
    public void AlertButtonLayoutsAndToggle()
    {
        BuildRoot();
        UIAlert.Alert("m", "t", UIAlert.OK | UIAlert.CANCEL, null);
        // Two buttons sit at 120 and -120, while a lone button is centred at 0.
        Assert.Equal("True True False False 120 -120", Layout());
        UIAlert.Alert("m", "t", UIAlert.OK | UIAlert.CLOSE, null);
        // With CLOSE, OK moves to 0; the hidden Cancel keeps its -120.
        Assert.Equal("True False True False 0 -120", Layout());
        // togText shows the no-remind toggle and sets its label.
        UIAlert.Alert("m", "t", UIAlert.CANCEL, null, togText: "no remind");
        Assert.Equal("False True False True 0 0", Layout());
        Assert.Equal("no remind", Find(k_Alert + "Tog_NoRemindToggle/Txt_TogLabel").GetComponent<Text>().text);
        // A zero flag still shows Cancel by itself, centred.
        UIAlert.Alert("m", "t", 0, null);
        Assert.Equal("False True False False 0 0", Layout());
    }

    static string Layout()
    {
        // Visibility of the four controls, then the x positions of OK and Cancel, joined with
        // spaces.
        var names = new[] { "OKButton", "CancelButton", "Btn_Close", "Tog_NoRemindToggle" };
        return string.Join(" ", names.Select(n => Find(k_Alert + n).activeSelf.ToString()))
            + " " + Find(k_Alert + "OKButton").GetComponent<RectTransform>().anchoredPosition.x
            + " " + Find(k_Alert + "CancelButton").GetComponent<RectTransform>().anchoredPosition.x;
    }

    [Fact]
    public void HandlerIsClearedBeforeItRunsSoANewAlertKeepsItsOwn()
    {
        BuildRoot();
        s_Calls.Clear();
        var changes = new List<bool>();
        // The handler opens a second alert from inside itself; that alert keeps its own handler
        // only because the first handler is cleared before it runs.
        UIAlert.Alert("m", "t", UIAlert.CLOSE, (flag, args, isTogOn) =>
        {
            Record(flag, args, isTogOn);
            UIAlert.Alert("m2", "t2", UIAlert.OK, Record, args: "second");
        }, args: "first", togText: "tog");
        // The change listener records only the click, so changes holds a single true.
        UIAlert.instance.SetToggle(false, changes.Add);
        Click(k_Alert + "Tog_NoRemindToggle");
        Click(k_Alert + "Btn_Close");
        // The toggle is reset for the second alert; this adds nothing to changes, and the OK press
        // then reports the toggle as False.
        Find(k_Alert + "Tog_NoRemindToggle").GetComponent<Toggle>().isOn = false;
        Click(k_Alert + "OKButton");
        // Close reports flag 4 with the toggle on; the nested alert's OK reports flag 1 with its
        // own args.
        Assert.Equal(new[] { "4 first True", "1 second False" }, s_Calls);
        Assert.Equal(new[] { true }, changes);
    }
}
