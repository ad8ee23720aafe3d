/*
 * Runs the upgrade shop. Start loads PlayerInfo from PlayerPrefs and lists the owned skins. Each
 * upgrade checks money against Price, pays it and raises one stat, then Save redraws the labels
 * and writes the XML back under "info". Skin buttons step through owned skins only, and a finished
 * rewarded ad adds money through RewardCallback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradeManager : MonoBehaviour {

	[System.Serializable]
	public class UI{
		public GameObject menuObj;
		public GameObject loadingObj;
		public UILabel damageLvl;
		public UILabel damagePrice;

		public UILabel zoomLvl;
		public UILabel zoomPrice;

		public UILabel rangeLvl;
		public UILabel rangePrice;

		public UILabel stabilityLvl;
		public UILabel stabilityPrice;

		public UILabel clipLvl;
		public UILabel clipPrice;

		public UILabel skinName;
		public UILabel money;

	}

	public UI ui;
	public PlayerInfo info;
	public GameObject[] weapons;
	/// <summary>
	/// Indices of owned skins in info.skins; id is a position in this list and starts at 0,
	/// whatever info.skin is.
	/// </summary>
	public List<int>skinIDs;
	MyAdsManager ads;

	public int weaponsInGame = 16;
	public int id;
	void Start () {


		if(MyAdsManager.useAds){
			ads = GameObject.FindGameObjectWithTag("Ads").GetComponent<MyAdsManager>();
			ads.SetLeftGoogleBanner();
			ads.ShowFullScreen(MyAdsManager.SceneType.menu);
			ads.ShowGoogleBanner();
		}
		
		PlayerPrefs.SetString("from","Upgrdes");

		info = PlayerInfo.Deserialize(PlayerPrefs.GetString("info"));

		for(int i = 0; i< weapons.Length; i++){
			weapons[i].SetActive(false);
		}

		skinIDs = new List<int>();
		for(int i = 0 ; i < info.skins.Count; i++){
			if(info.skins[i]){
				skinIDs.Add(i);
			}
		}
		UpdateLabels();
	}


	void UpdateLabels(){

		ui.damageLvl.text = info.damage+string.Empty;
		ui.zoomLvl.text = info.zoom+string.Empty;
		ui.rangeLvl.text = info.range+string.Empty;
		ui.stabilityLvl.text = info.stability+string.Empty;
		ui.clipLvl.text = info.clip+string.Empty;

		ui.damagePrice.text = Price(info.damage,3,150)+"$";
		ui.zoomPrice.text = Price(info.zoom,4,250)+"$";
		ui.rangePrice.text = Price(info.range,5,300)+"$";
		ui.stabilityPrice.text = Price(info.stability,4,220)+"$";
		ui.clipPrice.text = Price(info.clip,2,160)+"$";

		// info.skin indexes weapons directly, so weapons must follow skin ID order.
		ui.skinName.text = weapons[info.skin].name.ToUpper();
		for(int i = 0; i< weapons.Length; i++){
			weapons[i].SetActive(false);
		}
		weapons[info.skin].SetActive(true);

		ui.money.text = info.money+" $";
	}
	void Save(){
		UpdateLabels();
		string serializedInfo = info.Serialize();
		PlayerPrefs.SetString("info",serializedInfo);
	}

	public void UpgradeDamage(){
		print("Upgraded Damage");
		// The price is read before the level rises, so the player pays for the current level.
		if(info.money>=Price(info.damage,3,150)){
			info.money-=Price(info.damage,3,150);
			info.damage++;
			Save();
		}
	}
	public void UpgradeZoom(){
		print("Upgraded Zoom");
		if(info.money>=Price(info.zoom,4,250)){
			info.money-=Price(info.zoom,4,250);
			info.zoom++;
			Save();
		}
	}
	public void UpgradeRange(){
		print("Upgraded Range");
		if(info.money>=Price(info.range,5,300)){
			info.money-=Price(info.range,5,300);
			info.range++;
			Save();
		}
	}
	public void UpgradeStability(){
		print("Upgraded Stability");
		if(info.money>=Price(info.stability,4,220)){
			info.money-=Price(info.stability,4,220);
			info.stability++;
			Save();
		}
	}
	public void UpgradeClip(){
		print("Upgraded Clip");
		if(info.money>=Price(info.clip,2,160)){
			info.money-=Price(info.clip,2,160);
			info.clip++;
			Save();
		}
	}

	/// <summary>
	/// Price grows with the square of the level: lvl * (lvl / x) * y, truncated. Damage at level 3
	/// costs 3 * 1 * 150 = 450, clip at level 5 costs 5 * 2.5 * 160 = 2000, and level 0 is free.
	/// </summary>
	int Price(int lvl,int x, int y){
		return (int)(lvl*(lvl*1f/x)*y);
	}

	public void Back(){
		StartCoroutine(LoadLevel("Menu"));
	}
	public void Skins(){
		StartCoroutine(LoadLevel("Chest"));
	}

	public void SkinLeft(){
		id++;
		// Wraps to the first owned skin; with no owned skins, skinIDs[0] is out of range.
		if(id>skinIDs.Count-1){
			id = 0;
		}
		info.skin = skinIDs[id];
		Save();
	}
	public void SkinRight(){
		id--;
		if(id<0){
			id=skinIDs.Count-1;
		}
		info.skin = skinIDs[id];
		Save();
	}

	public void AdsMore(){
		if(MyAdsManager.useAds){
			ads.ShowRewardedUnityAd(gameObject);
		}
	}

	/// <summary>
	/// The amount a is not used; each finished ad adds a fixed 400.
	/// </summary>
	void RewardCallback(int a){
		info.money+=400;
		Save();
	}

	IEnumerator LoadLevel(string level){
		ui.menuObj.SetActive(false);
		ui.loadingObj.SetActive(true);
		// The same half-second pause as in MissionRoom comes before the blocking load.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(level);
	}
}
