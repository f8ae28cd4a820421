using UnityEngine.UI;

/// <summary>
/// 加载窗口：打开期间监听 LoadingProgress，把进度（0..1 的 float）显示在进度条上。
/// Prefab Window/LoadingWindow: root with WindowInfo(group=1) (GameState.Loading), and a child
/// "sliderLoading" with a Slider.
/// </summary>
public class LoadingWindow : BaseWindowWrapper<LoadingWindow>
{
    private Slider sliderLoading;

    protected override void InitCtrl()
    {
        sliderLoading = Util.GetChildControl<Slider>(gameObject, "sliderLoading");
    }

    protected override void InitMsg()
    {
        Send.RegisterMsg(SendType.LoadingProgress, OnLoadingProgress);
    }

    protected override void ClearMsg()
    {
        Send.UnregisterMsg(SendType.LoadingProgress, OnLoadingProgress);
    }

    protected override void OnPreOpen()
    {
        // Each load starts from empty.
        sliderLoading.value = 0;
    }

    private void OnLoadingProgress(params object[] objs)
    {
        // objs[0] is AsyncOperation.progress, a boxed float.
        sliderLoading.value = (float)objs[0];
    }
}
