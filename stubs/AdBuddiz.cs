// Stand-in for the AdBuddiz SDK: no ad is served; each call is printed.
using UnityEngine;

public static class AdBuddizBinding {

	public static void SetAndroidPublisherKey(string key){
		Debug.Log("AdBuddiz: publisher key "+key);
	}

	public static void CacheAds(){
		Debug.Log("AdBuddiz: ads cached");
	}

	public static void ShowAd(){
		Debug.Log("AdBuddiz: ad shown");
	}
}
