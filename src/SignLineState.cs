//签到状态
public enum SignLineState
{
    /// <summary>
    /// CanSign is zero, so an unset row reads as signable.
    /// </summary>
    CanSign,//可签到
    Signed,//已签到
    SignLock,//锁住
}
