/*
 * Bootstraps the game from a Unity MonoBehaviour. Awake sets log levels, registers an application
 * module and starts a coroutine that initializes the asset loader and loads the root UI bundle,
 * plus a loading-screen bundle when the iOS SDK reports "true". It then preloads the config and
 * Lua bytecode bundles and finally creates and registers a Lua module that starts the game.
 * Registered modules sit in one list that receives the frame, pause, quit and destroy callbacks
 * forwarded from Unity in registration order.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class GameMain:MonoBehaviour
{
    /// <summary>
    /// The per-frame loops walk this list by index, so modules run in the order they were
    /// registered, with ApplicationModule first and LuaModule later.
    /// </summary>
    protected List<BaseModule> modules = new List<BaseModule>();
    void Awake()
    {
        // The low-memory handler is attached only when the device's total memory, in the units
        // GetTotalMemory returns, is 1100 or less.
        if (BaseSettings.GetTotalMemory() <= 1100)
        {
            Application.lowMemory += OnLowMemory;
        }
        if (!ApplicationConfig.isTestApp)
        {
            // Non-test builds drop Debug and Info logs; test builds drop only Debug, so Info
            // messages stay visible.
            BaseLogger.currentLogLevels = LogLevel.All & ~(LogLevel.Debug | LogLevel.Info);
        }
        else
        {
            BaseLogger.currentLogLevels = LogLevel.All & ~(LogLevel.Debug);
        }
        // GameContext.root is set before any module's Init runs.
        GameContext.root = this.gameObject;
        RegisterModule(new ApplicationModule());
        StartCoroutine(LoadGameBaseView());
    }
    
    public void RegisterModule(BaseModule module)
    {
        // A module already in the list is ignored, so Init runs at most once while the module
        // stays registered.
        if(modules.Contains(module)==false)
        {
            module.Init();
            modules.Add(module);
        }
    }
    
    public void UnRegisterModule(BaseModule module)
    {
        if (modules.Contains(module) )
        {
            // Destroy runs before removal; unregistering a module that was never added does
            // nothing.
            module.Destroy();
            modules.Remove(module);
        }
        
    }

    //加载界面起始资源：初始化资源系统 --> Root UI --> loading界面
    protected IEnumerator LoadGameBaseView()
    {

        //初始化资源加载器
        GLogger.Info("初始化AssetBundleManifest");
        // The Load calls below start only after the loader's initialization coroutine has
        // finished.
        yield return LoaderManager.Instance.Initialize();
        GLogger.Info("初始化AssetBundleManifest完成");
        
        if ((GameDefines.UNITY_IOS || GameDefines.UNITY_IPHONE))
        {
            string isMJB = BaseSDK.Instance.CallReturnString("isMJB");
            // When the SDK reports "true", the loading bundle is requested with the root UI so
            // OnGameBaseAssetItemLoaded can hand it to UIRoot; otherwise only the root UI loads
            // and no per-item callback is passed.
            if (!string.IsNullOrEmpty(isMJB) && isMJB == "true")
            {
                List<string> list = new List<string>();
                list.Add(ResUrl.UIRootPath);
                list.Add(ResUrl.UILoadingPath);
                LoadTaskItem task = LoaderManager.Instance.Load(list, OnGameBaseViewLoaded, OnGameBaseAssetItemLoaded);
                task.OnAssetLoadProgress += OnLoadRootUIProgress;
            }
            else
            {
                LoadTaskItem task = LoaderManager.Instance.Load(ResUrl.UIRootPath, OnGameBaseViewLoaded);
                task.OnAssetLoadProgress += OnLoadRootUIProgress;
            }
        }
        else
        {
            LoadTaskItem task = LoaderManager.Instance.Load(ResUrl.UIRootPath, OnGameBaseViewLoaded);
            task.OnAssetLoadProgress += OnLoadRootUIProgress;
        }
    }

    protected void OnGameBaseAssetItemLoaded(LoadedAssetBundle ab, object args)
    {

        // Called for each bundle in the list; only the loading bundle is used here, while the root
        // UI bundle is handled by OnGameBaseViewLoaded.
        if (ab.assetBundleName == ResUrl.UILoadingPath)
        {
            UIRoot.replaceLoadingAsset = ab.GetAsset<GameObject>();
        }
        
    }

    protected void OnLoadRootUIProgress(float p)
    {
            // Progress goes through GameUpdateUI only until UIRoot.uiRoot exists; after that
            // UIGameLoading shows the progress.
            if(UIRoot.uiRoot == null)
                GameUpdateUI.Instance.loading.Display("正在加载资源（此过程不消耗流量）", "", p);
    }

    void Update()
    {
        for (int i = 0; i < modules.Count; i ++)
        {
            modules[i].Update();
        }
    }
    //加载界面依赖资源加载完成，开始加载游戏相关界面资源
    protected void OnGameBaseViewLoaded(LoadedAssetBundle ab,object args)
    {
        // BroadcastMessage calls OnRootUILoaded on every component of this GameObject and its
        // children.
        BroadcastMessage("OnRootUILoaded");

        if(SDKCallBack.instance != null)
        {
            SDKCallBack.instance.allowHandleSDKInitFailure = true;
        }
        //创建Root UI
        UIRoot.InitRootUI(ab.GetAsset<GameObject>());
        UIGameLoading.Show("正在加载资源（此过程不消耗流量）");
        //开始预加载资源
        LoadPreAssets();
    }

    //预加载资源
    void LoadPreAssets()
    {
        // With a newer app version flagged, preloading stops here and the Lua module is never
        // started.
        if (ApplicationConfig.hasNewAppVersion)
        {
            return;
        }
        GLogger.Info("开始加载游戏资源");

        List<string> list = new List<string>();
        list.Add(ResUrl.ConfigPath);
        if (GameContext.Is64Bit())
        {
            GLogger.Info("use 64bit luabytecode");
            list.Add(ResUrl.LuaListFileResPath64);
        }
        else
        {
            GLogger.Info("use 32bit luabytecode");
            list.Add(ResUrl.LuaListFileResPath32);
        }
        if (list.Count>0)
        {
            LoadTaskItem task = LoaderManager.Instance.Load(list, OnPreAssetsLoadComplete, OnPreAssetItemLoaded);
            // Preload progress feeds the loading screen bar directly.
            task.OnAssetLoadProgress += UIGameLoading.SetProgress;
        }
        else
        {
            OnPreAssetsLoadComplete(null,null);
        }
       
    }

    void OnPreAssetsLoadComplete(LoadedAssetBundle ab, object args)
    {
        StartCoroutine(InitLuaModule());
    }
    IEnumerator InitLuaModule()
    {
        // The flag is checked again because this runs later, from the preload completion callback.
        if (ApplicationConfig.hasNewAppVersion == false)
        {
            // Each yield return 0 waits one frame, so the finished message and the full bar get a
            // frame to appear before Lua starts.
            yield return 0;
            UIGameLoading.Show("资源加载完毕，祝您游戏愉快");
            UIGameLoading.SetProgress(1);
            yield return 0;
            // Real time since startup is sampled so the log below reports Lua startup duration in
            // seconds.
            float time = Time.realtimeSinceStartup;
            //lua 初始化
            LuaModule luaModule = new LuaModule();
            RegisterModule(luaModule);
            luaModule.StartGame();
            GLogger.Info("lua 初始化完毕。 耗时：{0}", Time.realtimeSinceStartup - time);
        }
    }
    protected void OnPreAssetItemLoaded(LoadedAssetBundle ab, object args)
    {
        if (ab.assetBundleName == ResUrl.ShaderPath)
        {
        }
        else if (ab.assetBundleName == ResUrl.LuaListFileResPath32 || ab.assetBundleName == ResUrl.LuaListFileResPath64)
        {
            // The Lua list bundle is passed to LuaFileManager, and the config bundle triggers
            // ConfigManager initialization.
            LuaFileManager.Instance.Init(ab);
        }
        else if(ab.assetBundleName == ResUrl.ConfigPath)
        {
            ConfigManager.Instance.Init();
        }

        
    }


    void FixedUpdate()
    {
        for (int i = 0; i < modules.Count; i++)
        {
            modules[i].FixedUpdate();
        }
    }

    void LateUpdate()
    {
        for (int i = 0; i < modules.Count; i++)
        {
            modules[i].LateUpdate();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Pause events are ignored in the editor.
        if (Application.isEditor)
        {
            return;
        }
        else
        {
            // A pause maps to OnApplicationLostFocus and a resume to OnApplicationFocus on each
            // module.
            if (pause == true)
            {
                for (int i = 0; i < modules.Count; i++)
                {
                    modules[i].OnApplicationLostFocus();
                }
            }
            else
            {
                for (int i = 0; i < modules.Count; i++)
                {
                    modules[i].OnApplicationFocus();
                }
            }
        }
    }

    public void OnApplicationQuit()
    {
        for (int i = 0; i < modules.Count; i++)
        {
            modules[i].OnApplicationQuit();
        }
        // After each module gets OnApplicationQuit, Destroy then calls Destroy on each of them.
        Destroy();
    }

    protected int lowMemoryCount;
    //每当Unity抛出内存不足警告时调用此方法。
    public void OnLowMemory()
    {
        // The counter is never reset, so each report carries the running total for this session.
        lowMemoryCount++;
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append(string.Format("触发次数：{0} ", lowMemoryCount));
        strBuilder.Append(string.Format("游戏时长：{0} ", Time.realtimeSinceStartup));
        strBuilder.Append(string.Format("设备内存：{0} ", BaseSettings.GetTotalMemory()));
        strBuilder.Append(string.Format("设备系统：{0} ", SystemInfo.operatingSystem));
        //apm信息
        UpdateAPMSender.Send(1601, strBuilder.ToString());
    }

    public void Destroy()
    {

        // Modules are destroyed but left in the list.
        for (int i = 0; i < modules.Count; i++)
        {
            modules[i].Destroy();
        }
    }
}
