// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service. No ad is fetched: once initialized an ad is ready,
// and a shown ad ends Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel { None, Error, Warning, Info, Debug }

		public static DebugLevel debugLevel { get; set; }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = true; }
		public static bool isReady(string zoneId) { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement shown " + zoneId);
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
