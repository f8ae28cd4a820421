//解锁的类型
public enum UnlockType
{
    Coin,//金币
    Achievement,//成就
}


//窗口类型
public enum WindowType
{
    /// <summary>
    /// Normal is zero and is the default window kind.
    /// </summary>
    Normal,//正常窗口
    Modal,//模式窗口
    Tips,//提示信息窗口
    System,//系统窗口
}
