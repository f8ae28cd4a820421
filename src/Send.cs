/// <summary>
/// Static front for the single BaseSend instance that handles SendType messages: senders broadcast
/// with any arguments, and listeners add or remove BroadcastCallBack handlers for each type.
/// </summary>
public class Send : BaseSend<SendType, Send>
{
    public static void SendMsg(SendType _type, params object[] _objs)
    {
        Instance.BaseSendMsg(_type, _objs);
    }
    public static void RegisterMsg(SendType _type, BroadcastCallBack _callback)
    {
        Instance.BaseRegisterMsg(_type, _callback);
    }
    public static void UnregisterMsg(SendType _type, BroadcastCallBack _callback)
    {
        Instance.BaseUnregisterMsg(_type, _callback);
    }
}
