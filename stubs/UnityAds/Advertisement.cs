// Stand-in for Unity Ads (UnityEngine.Advertisements): once initialised an ad is ready, unless a test sets
// Advertisement.Ready = false; Show logs the placement, ends the ad at once and calls the result callback with
// ShowResult.Finished.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Test switch: false means no ad is ready (no fill).</summary>
		public static bool Ready = true;
		static bool initialized;

		public static void Initialize(string gameId) { initialized = true; }

		public static bool IsReady() { return initialized && Ready; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads: " + placementId + " shown to the end");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
