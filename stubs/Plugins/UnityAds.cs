// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is played. Ready after Initialize;
// Show prints "[ads] video shown: <result>" and reports Advertisement.TestResult (Finished by default:
// the video was watched; Failed before Initialize) to the options' resultCallback at once.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Test hook: the result every Show reports.</summary>
        public static ShowResult TestResult = ShowResult.Finished;

        private static bool _initialized;

        // A fresh process (Engine.Reset).
        internal static void Reset()
        {
            TestResult = ShowResult.Finished;
            _initialized = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            _initialized = true;
        }

        public static bool IsReady()
        {
            return _initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            // Not initialized means not ready: the real service reports Failed then.
            ShowResult result = _initialized ? TestResult : ShowResult.Failed;
            System.Console.WriteLine("[ads] video shown: " + result);
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(result);
        }
    }
}
