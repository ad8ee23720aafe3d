// Stand-in for the AdMob plugin: no ad is served; the banner keeps whether it is shown and where,
// and each call is printed.
using UnityEngine;

public static class SA_Singleton<T> where T : new() {
	public static readonly T instance = new T();
}

public enum GADBannerSize { BANNER }

public class AndroidAdMobController {

	public void Init(string bannerId){
		Debug.Log("AdMob: started with "+bannerId);
	}

	public void SetInterstisialsUnitID(string id){
		Debug.Log("AdMob: interstitial unit "+id);
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size){
		Debug.Log("AdMob: banner created at "+anchor);
		return new GoogleMobileAdBanner{ shown = true, anchor = anchor };
	}

	public void StartInterstitialAd(){
		Debug.Log("AdMob: interstitial shown");
	}

	public void LoadInterstitialAd(){
		Debug.Log("AdMob: interstitial loaded");
	}

	public void ShowInterstitialAd(){
		Debug.Log("AdMob: interstitial shown");
	}
}

public class GoogleMobileAdBanner {
	public bool shown;
	public TextAnchor anchor;

	public void Show(){
		shown = true;
		Debug.Log("AdMob: banner shown at "+anchor);
	}

	public void Hide(){
		shown = false;
		Debug.Log("AdMob: banner hidden");
	}

	public void SetBannerPosition(TextAnchor position){
		anchor = position;
		Debug.Log("AdMob: banner moved to "+anchor);
	}

	public void Refresh(){
		Debug.Log("AdMob: banner refreshed");
	}
}
