using System.Collections.Generic;

/// <summary>
/// 消息中心基类：按类型登记回调，发送时按登记顺序逐个调用。
/// </summary>
public class BaseSend<TType, TSelf> where TSelf : new()
{
    private static TSelf _instance;
    public static TSelf Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TSelf();
            }
            return _instance;
        }
    }

    private Dictionary<TType, List<BroadcastCallBack>> callbackDic = new Dictionary<TType, List<BroadcastCallBack>>();

    /// <summary>
    /// Calls over a copy of the list, so a callback may register or unregister others while the
    /// message goes out.
    /// </summary>
    public void BaseSendMsg(TType _type, params object[] _objs)
    {
        List<BroadcastCallBack> list;
        if (!callbackDic.TryGetValue(_type, out list))
        {
            return;
        }
        List<BroadcastCallBack> copy = new List<BroadcastCallBack>(list);
        for (int i = 0; i < copy.Count; i++)
        {
            copy[i](_objs);
        }
    }

    /// <summary>
    /// Registering the same callback again keeps one.
    /// </summary>
    public void BaseRegisterMsg(TType _type, BroadcastCallBack _callback)
    {
        List<BroadcastCallBack> list;
        if (!callbackDic.TryGetValue(_type, out list))
        {
            list = new List<BroadcastCallBack>();
            callbackDic.Add(_type, list);
        }
        if (!list.Exists(c => c == _callback))
        {
            list.Add(_callback);
        }
    }

    public void BaseUnregisterMsg(TType _type, BroadcastCallBack _callback)
    {
        List<BroadcastCallBack> list;
        if (callbackDic.TryGetValue(_type, out list))
        {
            list.RemoveAll(c => c == _callback);
        }
    }
}
