/// <summary>
/// 全局观察者方法
/// </summary>
public delegate void BroadcastCallBack(params object[] _objs);
