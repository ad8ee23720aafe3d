/*
 * Persists across scenes and handles all ad display. Start uses a stored PlayerPrefs value to
 * decide whether ads run, sets up AdMob, Unity Ads and AdBuddiz, then starts DisableAdsOnStart and
 * DoAds. DoAds reads a remote JSON config that overrides the timeouts, call intervals and network
 * weights. Scenes call ShowFullScreen with their SceneType; it counts calls per type and, once
 * enough time has passed, passes every Nth call to FullScreen, which picks a network by weight.
 * Banner and interstitial calls do nothing while showAds is false.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class MyAdsManager : MonoBehaviour {

	[System.Serializable]
	public class UnityAdClass{

		public string id = "YOUR_UNITY_ADS_GAME_ID";
		public bool ready;
		public int reward = 20;
	}
	[System.Serializable]
	public class MyAdClass{

		public string url;
		public string imageUrl;
		public int show;
		public Texture2D image;
	}
	[System.Serializable]
	public class GoogleAdmobClass{

		public string bannerIDMano = "YOUR_ADMOB_BANNER_ID_1";
		public string bannerIDNeMano = "YOUR_ADMOB_BANNER_ID_2";
		public GADBannerSize size = GADBannerSize.BANNER;
		public TextAnchor anchor = TextAnchor.LowerCenter;
		public string interstisialsID = "YOUR_ADMOB_INTERSTITIAL_ID";
		public bool interstisialReady;
	}

	/// <summary>
	/// adChance is roughly the chance of picking the second banner ID. Each showEveryX value N
	/// makes the Nth, 2Nth and later gated calls of its kind show an ad.
	/// </summary>
	[System.Serializable]
	public class AdClass{
		public float adChance;
		public int code;
		public int showAdsAferSecondsFullscreen = 10;
		public int showAdsAferSecondsBanners = 1;
		public int showEveryXPauses = 5;
		public int showEveryXCallsMenus = 3;
		public int showEveryXWaves = 3;
		public int showEveryXCallsSinglePlayerGame = 1;
	}



	public MyAdClass myAds;
	private string urlForTiming = "http://ads.example/sniperAds.txt";
	private GoogleMobileAdBanner banner;
	public AdClass mainAds;
	public UnityAdClass unityAds;
	public GoogleAdmobClass googleAds;

	public static bool useAds = true;
	public static string version = "1.006a";


	/// <summary>
	/// Per-type call counters; ShowFullScreen advances them only while its showAds and time gate
	/// are open.
	/// </summary>
	int calledMenu = 0;
	int calledWave = 0;
	int calledSingle = 0;
	int calledPause = 0;

	[HideInInspector]
	public bool showAds = false;

	public string offerText;

	public List<int>whatAds;

	void ShowAdBuddizFullScreen(){
		AdBuddizBinding.ShowAd ();
	}

	IEnumerator Start () {
		DontDestroyOnLoad(gameObject);
		// adChance defaults to 1, and a stored 0 is read as 1, so neither a missing nor a zero
		// value leaves it at 0.
		mainAds.adChance=1f;

		if(PlayerPrefs.HasKey("adsOne")){
			mainAds.adChance = PlayerPrefs.GetFloat("adsOne");
			if(mainAds.adChance==0)
				mainAds.adChance=1f;
		}
		// Ads run only when the stored int differs from mainAds.code; PlayerPrefs.GetInt gives 0
		// for an unset key.
		if(PlayerPrefs.GetInt("njsfenjenfdjde")!=mainAds.code){
			showAds = true;

			string bannerId ;

			// Random.value lies in [0, 1], so adChance 1 always picks bannerIDNeMano, and adChance
			// 0.3 picks bannerIDMano about 70% of the time.
			if(Random.value>mainAds.adChance){
				bannerId =googleAds.bannerIDMano;
			}else{
				bannerId = googleAds.bannerIDNeMano;
			}
			GoogleAnalyticsMine.BannerNumber(bannerId);
			print(bannerId);
			//Init Admob
			SA_Singleton<AndroidAdMobController>.instance.Init(bannerId);
			SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(googleAds.interstisialsID);
			
			// The banner is created after this wait and hidden after the next one, so it stays
			// hidden until a scene calls ShowGoogleBanner.
			yield return new WaitForSeconds(0.1f);
			
			//Create Ad Banner and place it at the bottom of the screen 320 x 50
			banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner( googleAds.anchor, googleAds.size);
			
			//Caching the ads for faster loading when needed
			if (Advertisement.isSupported) {
				Advertisement.allowPrecache = true;
				Advertisement.Initialize (unityAds.id, false);
			} else {
				Debug.Log ("Platform not supported");
			}

			//AdBuddiz
			AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
			AdBuddizBinding.CacheAds ();

			yield return new WaitForSeconds(0.1f);
			HideGoogleBanner();
		}else{
			// Without ads, only Unity Ads is set up, and ShowRewardedUnityAd still uses it. banner
			// stays null, so HideGoogleBanner does nothing.
			showAds = false;
			//Caching the ads for faster loading when needed
			if (Advertisement.isSupported) {
				Advertisement.allowPrecache = true;
				Advertisement.Initialize (unityAds.id, false);
			} else {
				Debug.Log ("Platform not supported");
			}
			yield return new WaitForSeconds(0.1f);
		}

		StartCoroutine(DisableAdsOnStart());
		StartCoroutine(DoAds());
	}

	IEnumerator DoAds(){
		whatAds = new List<int>();

		print("Getting");
		// Default weights, kept when the request fails: every full-screen pick then goes to AdMob.
		int adMobChance =8;
		int unityChance = 0;
		int adbuddizChance = 0;

		WWW www = new WWW(urlForTiming);
		yield return www;
		if(www.error == null && www.text != null) {
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(www.text);
			float versionNumber = N["version"].AsFloat;

			mainAds.showAdsAferSecondsBanners = N["timeoutBanner"].AsInt;
			mainAds.showAdsAferSecondsFullscreen = N["timeoutFull"].AsInt;

			// A missing key reads as 0; ShowFullScreen shows no ad for a zero interval.
			mainAds.showEveryXCallsSinglePlayerGame = N["single"].AsInt;
			mainAds.showEveryXWaves = N["wave"].AsInt;
			mainAds.showEveryXPauses = N["pause"].AsInt;
			mainAds.showEveryXCallsMenus = N["menu"].AsInt;

			mainAds.adChance = N["ads"].AsFloat;

			unityChance = N["unityAdsChance"].AsInt;
			adMobChance = N["adMobChance"].AsInt;
			adbuddizChance = N["adBuddizChance"].AsInt;

			offerText = N["offerText"];

			// The fetched adChance is saved as adsOne, so the next Start picks its banner with it
			// before this request returns.
			PlayerPrefs.SetFloat("adsOne",mainAds.adChance);
			PlayerPrefs.Save();
			myAds.url = N["myAdsLink"];
			myAds.imageUrl = N["myAdsImage"];
			myAds.show = N["showMyAds"].AsInt;

			if(myAds.show ==1){
				WWW wwwImage = new WWW(myAds.imageUrl);
				yield return wwwImage;
				myAds.image = wwwImage.texture;
			}

		}
		// Each network gets as many list entries as its weight, and FullScreen picks an entry at
		// random with equal odds; weights 8, 2, 0 give AdMob 80% and Unity Ads 20%.
		for(int i = 0; i< adMobChance;i++){
			whatAds.Add(0);
		}
		for(int i = 0; i< unityChance;i++){
			whatAds.Add(1);
		}
		for(int i = 0; i< adbuddizChance;i++){
			whatAds.Add(2);
		}
		print(mainAds.showEveryXCallsMenus+""+mainAds.showEveryXCallsSinglePlayerGame );

	}
	IEnumerator DisableAdsOnStart(){
		// Re-hides the banner every 0.2 s until secondsInGame passes the banner timeout. The field
		// is read on each pass, so a new value from DoAds applies at once.
		while(GoogleAnalyticsMine.secondsInGame<=mainAds.showAdsAferSecondsBanners){
			yield return new WaitForSeconds(0.2f);
			HideGoogleBanner();
		}
	}

	public void ShowFullScreen(SceneType type){

		if(showAds &&GoogleAnalyticsMine.secondsInGame>=mainAds.showAdsAferSecondsFullscreen){
			if(type==SceneType.menu){

				print("Click Menu"+calledMenu);
				// Fires on the Nth, 2Nth and later gated calls: with N = 3, counter values 2, 5
				// and 8 show an ad.
				if(mainAds.showEveryXCallsMenus>0 && (calledMenu%mainAds.showEveryXCallsMenus)==(mainAds.showEveryXCallsMenus-1)){
					FullScreen();
				}
				calledMenu++;
			}else if(type==SceneType.singleplayer){
				print("Click Single"+calledSingle);
				if(mainAds.showEveryXCallsSinglePlayerGame>0 && (calledSingle%mainAds.showEveryXCallsSinglePlayerGame)==(mainAds.showEveryXCallsSinglePlayerGame-1)){
					FullScreen();
				}
				calledSingle++;
			}else if(type==SceneType.wave){
				print("Click Wave"+calledWave);
				if(mainAds.showEveryXWaves>0 && (calledWave%mainAds.showEveryXWaves)==(mainAds.showEveryXWaves-1)){
					FullScreen();
				}
				calledWave++;
			}else if(type==SceneType.pause){
				print("Click Pause"+calledPause);
				if(mainAds.showEveryXPauses>0 && (calledPause%mainAds.showEveryXPauses)==(mainAds.showEveryXPauses-1)){
					FullScreen();
				}
				calledPause++;
			}
		}
	}

	void FullScreen(){
		print("Whop");
		// whatAds is empty before DoAds has filled it, or when the server weighs every network 0:
		// then AdMob, as without a reply.
		int num = Random.RandomRange(0,whatAds.Count);
		if(whatAds.Count==0){
			StartInterstitialAd();
		}else if(whatAds[num]==0){
			GoogleAnalyticsMine.ShowFullScreenAd("Admob");
			StartInterstitialAd();
		}else if(whatAds[num]==1){
			// Unity Ads falls back to an AdMob interstitial when its default zone is not ready.
			if (Advertisement.isReady (null)) {
				Advertisement.Show("defaultZone", null);
			} else {
				StartInterstitialAd();
			}
		}else if(whatAds[num]==2){
			AdBuddizBinding.ShowAd ();
		}else{
			StartInterstitialAd();
		}
	}

	
	///GOOGLE ADS/////////
	
	/// Start Google Banner Ads
	public void ShowGoogleBanner() {
		if(showAds&&GoogleAnalyticsMine.secondsInGame>=mainAds.showAdsAferSecondsBanners)
		{
			// Creates the banner on first use if Start has not created it yet.
			if(banner ==null){
				banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner( googleAds.anchor, googleAds.size);
			}
			banner.Show();
		}
		
		
	}
	/// Hide Google Banner Ads
	public void HideGoogleBanner(){
		if(banner!=null){
			banner.Hide();
		}
	}
	public void SetCenterGoogleBanner() {
		// These check only showAds, so they expect the banner to exist already.
		if(showAds){
			banner.SetBannerPosition(TextAnchor.LowerCenter);
		}
		
	}
	public void SetLeftGoogleBanner() {
		
		if(showAds){
			banner.SetBannerPosition(TextAnchor.LowerLeft);
		}
		
	}
	
	public void RefreshGoogleBanner() {
		if(showAds){
			banner.Refresh();
		}
	}
	
	public void StartInterstitialAd() {
		if(showAds){
			SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd ();
		}
	}
	
	/// Load new Interstitial AD. 
	public void LoadInterstitialAd() {
		if(showAds){
			SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();
		}
	}
	
	/// Show Interstitial AD
	/// please use it after your ad is ready.
	public void ShowInterstitialAd() {
		if(showAds){
			SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();
		}
	}

	/// <summary>
	/// interstisialReady is set when an interstitial loads and cleared when one opens.
	/// </summary>
	void OnInterstisialsLoaded(){
		googleAds.interstisialReady = true;
	}
	void OnInterstisialsOpen(){
		googleAds.interstisialReady = false;
	}

	///AD TYPE
	public enum SceneType{
		menu,
		singleplayer,
		wave,
		pause
	}

	void Update(){
		// Polled every frame so that unityAds.ready tracks whether the rewarded zone can show.
		if(Advertisement.isReady("rewardedVideoZone")){
			unityAds.ready = true;
		}else{
			unityAds.ready = false;
		}
	}


	public void ShowRewardedUnityAd (GameObject inform) {
		Advertisement.Show ("rewardedVideoZone",new ShowOptions{pause=true, resultCallback = result => {
			Debug.Log(result.ToString());
			// Only a finished view pays; skipped or failed views send nothing. The receiver, e.g.
			// UpgradeManager, gets RewardCallback with unityAds.reward.
			if(result == ShowResult.Finished) {
				GoogleAnalyticsMine.UnityAdRewarded(unityAds.reward);
				inform.SendMessage("RewardCallback",unityAds.reward);
			}
		}});
	}
}
