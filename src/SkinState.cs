//皮肤的状态
public enum SkinState
{
    /// <summary>
    /// Lock is zero, so a skin defaults to locked.
    /// </summary>
    Lock,//锁住
    UnLock,//解锁
}
