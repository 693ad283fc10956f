// Stand-in of Unity Ads (UnityEngine.Advertisements): readiness and the result of each shown ad are set by the host; shows are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Settings for the host and tests: readiness (for all placements, or per placement) and how the next ads end.
        public static bool Ready = true;
        public static readonly Dictionary<string, bool> PlacementReady = new Dictionary<string, bool>();
        public static ShowResult NextResult = ShowResult.Finished;

        // Placement of every ad shown ("" for the default placement).
        public static readonly List<string> Shown = new List<string>();

        // True while an ad is on screen: during Show, or when the host says so.
        public static bool isShowing { get; set; }

        // The game's id and test mode change nothing here: readiness and results are the host's settings.
        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId)
        {
            bool ready;
            if (placementId != null && PlacementReady.TryGetValue(placementId, out ready))
                return ready;
            return Ready;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (!isShowing && IsReady(placementId))
            {
                Shown.Add(placementId ?? string.Empty);
                result = NextResult;
            }
            Action<ShowResult> callback = options != null ? options.resultCallback : null;
            if (result == ShowResult.Failed)
            {
                if (callback != null) callback(result);
                return;
            }
            isShowing = true;
            try
            {
                if (callback != null) callback(result);
            }
            finally
            {
                isShowing = false;
            }
        }
    }
}
