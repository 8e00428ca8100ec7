// Stand-in for the Unity Ads service (UnityEngine.Advertisements): supported, ready once
// initialized, and Show "plays" the video at once and reports Finished. No network, no real ads.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string aGameId, bool aTestMode) {
            isInitialized = true;
        }

        public static bool IsReady(string aPlacementId) {
            return isInitialized;
        }

        public static void Show(string aPlacementId, ShowOptions aOptions) {
            aOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
