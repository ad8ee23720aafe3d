// Stand-in for the Unity Ads SDK: no ad is fetched or shown; once initialized, Show "plays" at once
// and reports Finished, else Failed. It prints what it is asked to do.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isSupported = true;
		public static bool allowPrecache;
		static bool initialized;

		public static void Initialize(string appId, bool testMode){
			initialized = true;
			Debug.Log("Unity Ads: started with "+appId);
		}

		public static bool isReady(string zone){
			return initialized;
		}

		public static void Show(string zone, ShowOptions options){
			Debug.Log("Unity Ads: "+(initialized ? "shown " : "cannot show ")+zone);
			if(options != null){
				options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
			}
		}
	}
}
