/// <summary>
/// No member is set explicitly, so InUse is zero and is the default value.
/// </summary>
public enum ShopItemState
{
    InUse,//正在使用
    CanUse,//可用
    Lock,//锁住
}
