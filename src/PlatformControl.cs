using System;
using UnityEngine;

/// <summary>
/// 平台接口：向广告网络请求激励视频，把结果（是否看完）交给 sdkCallBack。
/// </summary>
public class PlatformControl : SingletonMonoBehavior<PlatformControl>
{
    /// <summary>
    /// Set by the caller before SDKCallBack; gets true when the video was watched.
    /// </summary>
    public Action<bool> sdkCallBack;

    /// <summary>
    /// args[0] is the ad placement, e.g. -1.
    /// </summary>
    public void SDKCallBack(params object[] args)
    {
        Ads.RewardedVideo.Show(args[0].ToString(), result => sdkCallBack?.Invoke(result));
    }
}
