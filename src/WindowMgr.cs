using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 窗口管理器：从预制体 Window/&lt;类型名&gt; 创建窗口，放在跨场景保留的 UIRoot（Canvas）下，按分组关闭。
/// </summary>
public class WindowMgr : Singleton<WindowMgr>
{
    private const string UI_ROOT = "UIRoot";
    private const string WINDOW_PATH = "Window/";

    private Transform uiRoot;
    private Dictionary<string, BaseWindow> windowDic = new Dictionary<string, BaseWindow>();

    /// <summary>
    /// Makes the window the first time (InitCtrl runs once), then InitMsg, shows it and OnPreOpen.
    /// </summary>
    public void OpenWindow<T>() where T : BaseWindow
    {
        BaseWindow window = GetWindow(typeof(T).Name);
        if (window == null)
        {
            window = CreateWindow<T>();
        }
        window.Open();
    }

    /// <summary>
    /// Closes (ClearMsg, hidden) the open windows of that group.
    /// </summary>
    public void CloseGroupWindow(int group)
    {
        foreach (BaseWindow window in windowDic.Values)
        {
            if (window.IsOpen && window.Group == group)
            {
                window.Close();
            }
        }
    }

    /// <summary>
    /// The made window of that type name, or null.
    /// </summary>
    public BaseWindow GetWindow(string typeName)
    {
        BaseWindow window;
        windowDic.TryGetValue(typeName, out window);
        return window;
    }

    private T CreateWindow<T>() where T : BaseWindow
    {
        string typeName = typeof(T).Name;
        GameObject go = Object.Instantiate(Singleton<LocalAssetMgr>.Instance.Load_Prefab(WINDOW_PATH + typeName), GetUIRoot());
        go.name = typeName;
        T window = Util.AddMissingComponent<T>(go);
        windowDic.Add(typeName, window);
        window.Init();
        return window;
    }

    /// <summary>
    /// Made once and kept across scene loads.
    /// </summary>
    private Transform GetUIRoot()
    {
        if (uiRoot == null)
        {
            GameObject go = new GameObject(UI_ROOT);
            go.AddComponent<Canvas>();
            Object.DontDestroyOnLoad(go);
            uiRoot = go.transform;
        }
        return uiRoot;
    }
}
