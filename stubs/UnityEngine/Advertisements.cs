// Stand-in for Unity's ad service: no ads are served here. A placement is ready only when Engine.readyAdPlacements
// names it, and a view ends as Engine.adResult says.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => Engine.readyAdPlacements.Contains(placementId);

        /// <summary>Shows the placement's video and reports how the view ended; a placement not ready fails.</summary>
        public static void Show(string placementId, ShowOptions options) =>
            options?.resultCallback?.Invoke(IsReady(placementId) ? Engine.adResult : ShowResult.Failed);
    }
}
