using UnityEngine;

/// <summary>
/// 窗口基类：WindowMgr 创建时调用一次 InitCtrl；每次打开调用 InitMsg、显示、OnPreOpen；关闭时调用 ClearMsg 并隐藏。
/// 窗口的分组来自同一物体上的 WindowInfo.group（所属的 GameState）。
/// </summary>
public class BaseWindow : MonoBehaviour
{
    private WindowInfo windowInfo;
    private bool isOpen;

    public int Group
    {
        get
        {
            return windowInfo.group;
        }
    }

    public bool IsOpen
    {
        get
        {
            return isOpen;
        }
    }

    /// <summary>
    /// Runs once, right after the window is made; the window object is active.
    /// </summary>
    public void Init()
    {
        windowInfo = GetComponent<WindowInfo>();
        InitCtrl();
    }

    public void Open()
    {
        InitMsg();
        gameObject.SetActive(true);
        isOpen = true;
        OnPreOpen();
    }

    public void Close()
    {
        ClearMsg();
        gameObject.SetActive(false);
        isOpen = false;
    }

    /// <summary>
    /// 查找控件
    /// </summary>
    protected virtual void InitCtrl()
    {
    }

    /// <summary>
    /// 注册监听
    /// </summary>
    protected virtual void InitMsg()
    {
    }

    /// <summary>
    /// 移除监听，须与 InitMsg 对应
    /// </summary>
    protected virtual void ClearMsg()
    {
    }

    /// <summary>
    /// 每次打开时，窗口显示之后调用
    /// </summary>
    protected virtual void OnPreOpen()
    {
    }
}
