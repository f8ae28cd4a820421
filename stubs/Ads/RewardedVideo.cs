// Stand-in for the rewarded-video ad network: "shows" a video by printing its placement and
// reports it watched at once.
using System;
using UnityEngine;

namespace Ads
{
    public static class RewardedVideo
    {
        /// <summary>Prints "[ad] video PLACEMENT" and calls onDone(true) (the video was watched).</summary>
        public static void Show(string placement, Action<bool> onDone)
        {
            StandInLog.Write("ad", "video " + placement);
            if (onDone != null) onDone(true);
        }
    }
}
