/*
 * Builds, for the host and the tests, the object trees of the game's scenes that scene files would
 * otherwise supply. Each builder makes GameObjects, which join Engine.objects as they are
 * constructed. It attaches the game's components and sets their UI fields, children and starting
 * states. Fill walks a UI object's public fields by reflection and gives every UILabel or
 * GameObject field its own object named after the field. Builders then override the few states a
 * scene needs, such as hidden loading panels. Load maps a level name to its builder and returns
 * false for any other name, which Program takes as the end of the run.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: builds the scenes that Unity would load from the game's scene files.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Passing false creates the object inactive, and Engine.Run then calls neither Start nor
	/// Update on its components.
	/// </summary>
	public static GameObject Make(string name, bool active = true){
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name) where T : Component, new() {
		return Make(name).AddComponent<T>();
	}

	/// Gives each label and panel of a UI class an object named after its field.
	static void Fill(object ui){
		// GetFields without flags returns public fields only; sliders, sprites and arrays are left
		// for the builders to set by hand.
		foreach(FieldInfo f in ui.GetType().GetFields()){
			if(f.FieldType == typeof(UILabel)){
				f.SetValue(ui, Add<UILabel>(f.Name));
			}else if(f.FieldType == typeof(GameObject)){
				f.SetValue(ui, Make(f.Name));
			}
		}
	}

	/// The persistent ad object of the splash scene; the scene's code makes every player unpaid
	/// until the purchase key holds it.
	public static MyAdsManager Ads(){
		GameObject ads = Make("Ads");
		ads.tag = "Ads";
		MyAdsManager manager = ads.AddComponent<MyAdsManager>();
		// This is the same value that PaidPlayerGetsNoAds stores under the purchase key to make a
		// player paid.
		manager.mainAds.code = 7;
		return manager;
	}

	public static bool Load(string level){
		// Application.LoadLevel has already destroyed the old objects before this runs, so each
		// builder starts from an empty scene apart from kept objects.
		if(level == "Upgrades"){
			Upgrades();
		}else if(level == "Missions"){
			Missions();
		}else if(level == "Mission"){
			Mission();
		}else{
			return false;
		}
		return true;
	}

	public static UpgradeManager Upgrades(){
		UpgradeManager manager = Add<UpgradeManager>("UpgradeManager");
		Fill(manager.ui);
		manager.ui.loadingObj.SetActive(false);
		// There is one object per skin, in the order of PlayerInfo.skins; the tests expect only
		// the chosen skin's object to be active.
		manager.weapons = new[]{ Make("Rifle"), Make("Carbine"), Make("Hunter") };
		return manager;
	}

	public static MissionRoom Missions(){
		MissionRoom room = Add<MissionRoom>("MissionRoom");
		Fill(room.ui);
		room.ui.loading.SetActive(false);
		room.ui.plusTok.SetActive(false);
		room.ui.missionSprites = Row("Mission");
		room.ui.mission2Sprites = Row("Mission2");
		// With the test save (all stats 5, zoom 4), City at 1 is open, Desert at 5 is locked, and
		// Arctic shows only its coming-soon text.
		room.regions = new[]{ Region("City", 1, false), Region("Desert", 5, false), Region("Arctic", 0, true) };
		return room;
	}

	static UISprite[] Row(string name){
		// Each of the five sprites also carries a UIButton, because the tests check both the
		// sprite color and the button's defaultColor.
		UISprite[] row = new UISprite[5];
		for(int i = 0; i < row.Length; i++){
			row[i] = Add<UISprite>(name+i);
			row[i].gameObject.AddComponent<UIButton>();
		}
		return row;
	}

	static MissionRoom.Region Region(string name, int threshold, bool comingSoon){
		return new MissionRoom.Region{ name = name, threshold = threshold, comingSoon = comingSoon,
			container = Make(name), icons = new[]{ Make(name+"Icon") }, locke = Make(name+"Lock"), scene = new[]{ "Mission" } };
	}

	public static MissionManager Mission(){
		GameObject roomObject = Make("Room");
		roomObject.tag = "Room";
		MissionManager room = roomObject.AddComponent<MissionManager>();
		room.ui.objectHealth = Add<UISlider>("ObjectHealth");
		// The bar starts full so that the tests can tell player damage, which leaves it at 1, from
		// objective damage.
		room.ui.objectHealth.value = 1f;
		room.ui.missionFailed = Make("MissionFailed", false);

		ObjectHealth objective = Add<ObjectHealth>("Objective");
		objective.health = 100;
		// Instantiate copies only the name, tag and active state, so the wreck appears as
		// "Wreck(Clone)" at the objective's position.
		objective.destroyedPrefab = Make("Wreck");
		objective.transform.position = new Vector3(5, 0, 3);

		ObjectHealth player = Add<ObjectHealth>("Player");
		player.health = 100;
		player.isPLayer = true;
		player.glass = Add<UITexture>("Glass");
		player.glass.alpha = 0f;

		MyRagdoll zombie = Add<MyRagdoll>("Zombie");
		zombie.skin = zombie.gameObject.AddComponent<ZombieMaterial>();
		// Component.renderer looks this up with GetComponent, so the ragdoll's material only
		// exists once this Renderer is added.
		zombie.gameObject.AddComponent<Renderer>();

		// All three weapons start inactive; the tests expect RandomWeapon to turn exactly one of
		// them on.
		Add<RandomWeapon>("WeaponRack").weapons = new[]{ Make("Sniper", false), Make("Shotgun", false), Make("Pistol", false) };
		return room;
	}
}
