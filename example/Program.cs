// The start: plays the engine's part. Boots GameMain frame by frame until the loading screen shows
// that loading is done, runs the two frames in which Lua starts and has its first Update, then quits.
using UnityEngine;
using UnityEngine.UI;

Screen.SetResolution(1280, 720, true);
new GameObject("GameMain").AddComponent<GameMain>();
for (int frame = 0; frame < 1000 && !LoadingDone(); frame++)
{
    Engine.Step(1 / 30f);
}
Engine.Step(1 / 30f);
Engine.Step(1 / 30f);
Engine.Quit();

static bool LoadingDone()
{
    UIGameLoading loading = UIRoot.uiRoot ? UIRoot.uiRoot.GetComponentInChildren<UIGameLoading>() : null;
    return loading && loading.progress >= 1 && loading.GetComponentInChildren<Text>().text == "资源加载完毕，祝您游戏愉快";
}
