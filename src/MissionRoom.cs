/*
 * Runs the mission-select screen. The player steps through regions, and each one unlocks only when
 * all five weapon stats in the saved PlayerInfo reach that region's threshold. Start must find the
 * ad manager and load PlayerInfo before SelectRegion reads those stats. Each choice of region or
 * mission type rebuilds the objective and reward labels from a progress count kept in PlayerPrefs.
 * StartMission then stores the choice and loads one of the region's scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionRoom : MonoBehaviour {

	/// <summary>
	/// One selectable area. Its container shows only while it is selected, icons and locke switch
	/// with the unlock check, and scene lists the scenes a mission may load.
	/// </summary>
	[System.Serializable]
	public class Region {
		public GameObject container;
		public GameObject[] icons;

		public string name;
		public string[] scene;
		public int threshold;
		public GameObject locke;

		public bool comingSoon;
	}

	[System.Serializable]
	public class UI{
		public UISprite[] missionSprites;
		public UISprite[] mission2Sprites;
		public UILabel regionLabel;
		public UILabel reward;
		public UILabel type;
		public UILabel Objective;
		public GameObject menu;
		public GameObject loading;

		public GameObject missionObj;

		public UILabel infoText;
		public GameObject plusTok;

	}
	public UI ui;
	public Region[] regions;
	[HideInInspector]
	public int regionID;
	PlayerInfo info;
	MyAdsManager ads;

	[HideInInspector]
	public int mType;

	/// <summary>
	/// Position used by RegionLeft and RegionRight, kept apart from regionID, which SelectRegion
	/// sets.
	/// </summary>
	private int id;

	private string mission;
	private int missionNumber;

	public void DisableAds(){
		if(MyAdsManager.useAds){
			print("Ads Disabled");
			ads.HideGoogleBanner();
		}
	}
	public void ShowCenterAds(){
		if(MyAdsManager.useAds){
			print("Ads Center");
			ads.ShowGoogleBanner();
			ads.SetCenterGoogleBanner();
		}
	}

	public void ShowLeftAds(){
		if(MyAdsManager.useAds){
			print("Ads Left");
			ads.ShowGoogleBanner();
			ads.SetLeftGoogleBanner();
		}
	}

	void Start () {


		ads = GameObject.FindGameObjectWithTag("Ads").GetComponent<MyAdsManager>();
		ShowLeftAds();
		ads.ShowFullScreen(MyAdsManager.SceneType.menu);

		info = PlayerInfo.Deserialize(PlayerPrefs.GetString("info"));
		regionID=0;

		SelectRegion(0);

		// Random.RandomRange(0,3) yields 0, 1 or 2, so types 3 and 4 are reached only through
		// ProtectWave and KillMission.
		mType = Random.RandomRange(0,3);
		UpdateMissionInfo(mType);
	}

	public void KillMission(){
		mType= 4;
		UpdateMissionInfo(mType);
	}

	public void SurviveWave(){
		mType = 0;
		UpdateMissionInfo(mType);
	}
	public void SurviveTime(){
		mType = 1;
		UpdateMissionInfo(mType);
	}
	public void ProtectWave(){
		mType = 3;
		UpdateMissionInfo(mType);
	}
	public void ProtectTime(){
		mType = 2;
		UpdateMissionInfo(mType);
	}

	public void SelectRegion(int reg){

		regionID = reg;
		for(int i = 0; i< regions.Length;i++){
			regions[i].container.SetActive(false);
		}
		regions[reg].container.SetActive(true);
		ui.regionLabel.text = regions[reg].name;

		// A region unlocks only when clip, damage, range, stability and zoom all reach threshold
		// and comingSoon is false; threshold 5 with zoom at 4 keeps it locked.
		if(info.clip >=regions[reg].threshold&&
		   info.damage >=regions[reg].threshold&&
		   info.range >=regions[reg].threshold&&
		   info.stability >=regions[reg].threshold&&
		   info.zoom >=regions[reg].threshold&& !regions[reg].comingSoon)
		{
			for(int i= 0; i < regions[reg].icons.Length; i++){
				regions[reg].icons[i].SetActive(true);
			}
			regions[reg].locke.SetActive(false);
			mType = Random.RandomRange(0,3);
			UpdateMissionInfo(mType);
			ui.missionObj.SetActive(true);

		}else if(!regions[reg].comingSoon){
			for(int i= 0; i < regions[reg].icons.Length; i++){
				regions[reg].icons[i].SetActive(false);
			}
			regions[reg].locke.SetActive(true);
			ui.infoText.text = "All stats needs to be at least level "+regions[reg].threshold;
			ui.missionObj.SetActive(false);
			ui.plusTok.SetActive(true);
		}
		// Runs after the lock branches, so a comingSoon region always ends with this text and with
		// missionObj and plusTok hidden.
		if(regions[reg].comingSoon){
			ui.infoText.text = "Stay Updated!";
			ui.missionObj.SetActive(false);
			ui.plusTok.SetActive(false);
		}
	}
	public void RegionLeft(){
		id++;
		// Wraps past the last region back to 0; RegionRight wraps below 0 to the last index.
		if(id>=regions.Length){
			id = 0;
		}
		SelectRegion(id);
	}
	public void RegionRight(){
		id--;
		if(id<0){
			id=regions.Length-1;
		}
		SelectRegion(id);
	}

	public void Quit(){
		ShowLeftAds();
		StartCoroutine(LoadLevel("Menu"));
	}

	public void UpdateMissionInfo(int a){
		// Only regions 0 and 1 have sprite rows, and other regions skip the highlight. The sprite
		// index is a, while the text below uses the field mType; every caller passes mType.
		if(regionID==0){
			for(int i = 0; i < ui.missionSprites.Length; i++){
				ui.missionSprites[i].color = Color.black;
				ui.missionSprites[i].GetComponent<UIButton>().defaultColor = Color.black;

			}
			ui.missionSprites[a].color = Color.green;
			ui.missionSprites[a].GetComponent<UIButton>().defaultColor = Color.green;
		}else if(regionID==1){
			for(int i = 0; i < ui.mission2Sprites.Length; i++){
				ui.mission2Sprites[i].color = Color.black;
				ui.mission2Sprites[i].GetComponent<UIButton>().defaultColor = Color.black;
				
			}
			ui.mission2Sprites[a].color = Color.green;
			ui.mission2Sprites[a].GetComponent<UIButton>().defaultColor = Color.green;
		}

		// The key joins region and type, e.g. "1Mission2". PlayerPrefs.GetInt gives 0 for a key
		// never written, so a new mission starts at the base objective.
		mission = regionID+"Mission"+mType;

		missionNumber = PlayerPrefs.GetInt(mission);

		string objective = string.Empty;
		string type = string.Empty;
		if(mType==0){
			// The wave goal grows by one every four completions: counts 0 to 3 give one wave,
			// counts 4 to 7 give two.
			float objNum = 1+missionNumber/4f;
			if((int)objNum==1){
				objective = "Survive one wave.";
			}else{
				objective = "Survive "+(int)objNum+" waves.";
			}

			type="SURVIVAL";
		}else if(mType == 1){
			// Adds five seconds per completion, e.g. count 3 gives 45 seconds.
			int objNum = 30+missionNumber*5;
			objective = "Survive "+objNum+" seconds.";
			type="SURVIVAL";
		}else if(mType == 2){
			int objNum = 30+missionNumber*5;
			objective ="Protect objective for "+objNum+" seconds.";
			type="PROTECTION";
		}else if(mType == 3){
			float objNum = 1+missionNumber/4f;
			if((int)objNum==1){
				objective = "Protect objective for one wave.";
			}else{
				objective = "Protect objective for "+(int)objNum+" waves.";
			}
			type="PROTECTION";
		}else if(mType == 4){
			objective = "Kill number of zombies.";
			type="KILLING";
		}

		// With count 2, type 1 and region 1: 150 + 140 + 40 + 300 = 630.
		int reward = 150+missionNumber*70+mType*missionNumber*20+regionID*(missionNumber+1)*100;
		ui.reward.text = reward+string.Empty;
		ui.type.text = type;
		ui.Objective.text = objective;

	}

	public void StartMission(){
		PlayerPrefs.SetInt("type",mType);
		PlayerPrefs.SetInt("region",regionID);
		int num = Random.RandomRange(0,regions[regionID].scene.Length);
		StartCoroutine(LoadLevel(regions[regionID].scene[num]));
	}

	IEnumerator LoadLevel(string level){
		ui.menu.SetActive(false);
		ui.loading.SetActive(true);
		// The half-second wait lets the loading object appear before the blocking
		// Application.LoadLevel call.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(level);

	}
}
