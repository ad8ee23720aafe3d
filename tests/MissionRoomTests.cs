/*
 * Tests MissionRoom for a saved player whose stats are all 5 except zoom at 4, which leaves City
 * open and Desert locked. Open lets the ad object run for a chosen time, so the banner timeout has
 * or has not passed. It then builds the room and runs a tenth of a second so that the room's Start
 * has run. Mission joins the objective, type and reward labels into one string for comparison.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionRoomTests : World {
	MyAdsManager ads;
	MissionRoom room;

	public MissionRoomTests(){
		Save(new PlayerInfo{ clip = 5, damage = 5, range = 5, stability = 5, zoom = 4 });
		ads = Scenes.Ads();
	}

	void Open(float after){
		Engine.Run(after);
		room = Scenes.Missions();
		Engine.Run(0.1f);
	}

	string Mission(){
		return room.ui.Objective.text+" "+room.ui.type.text+" "+room.ui.reward.text;
	}

	[Fact]
	public void StartShowsTheFirstRegionOpenWithARandomMission(){
		// After 10.5 s the menu banner is expected at the lower left, with one menu call counted.
		Open(10.5f);
		MissionRoom.Region city = room.regions[0];
		Assert.Equal("City", room.ui.regionLabel.text);
		Assert.True(city.container.activeSelf && city.icons[0].activeSelf && room.ui.missionObj.activeSelf);
		Assert.False(city.locke.activeSelf || room.regions[1].container.activeSelf);
		Assert.InRange(room.mType, 0, 2);
		// A fresh room's mType picks from these three texts in order, so type 1 is the
		// survive-time mission.
		Assert.Equal(new[]{ "Survive one wave.", "Survive 30 seconds.", "Protect objective for 30 seconds." }[room.mType], room.ui.Objective.text);
		Assert.Equal(TextAnchor.LowerLeft, Banner(ads).anchor);
		Assert.Equal(1, Field(ads, "calledMenu"));
	}

	[Fact]
	public void LockedAndComingSoonRegionsHideTheMissions(){
		// At 0.3 s the banner timeout has not passed, which the banner test depends on.
		Open(0.3f);
		room.SelectRegion(1);
		Assert.Equal("All stats needs to be at least level 5", room.ui.infoText.text);
		Assert.True(room.regions[1].locke.activeSelf && room.ui.plusTok.activeSelf);
		Assert.False(room.ui.missionObj.activeSelf || room.regions[1].icons[0].activeSelf);
		room.SelectRegion(2);
		Assert.Equal("Stay Updated!", room.ui.infoText.text);
		Assert.False(room.ui.missionObj.activeSelf || room.ui.plusTok.activeSelf);
		room.RegionLeft();
		Assert.Equal("Desert", room.ui.regionLabel.text);
		room.RegionRight();
		room.RegionRight();
		Assert.Equal("Arctic", room.ui.regionLabel.text);
	}

	[Fact]
	public void MissionTypesTakeObjectiveAndRewardFromTheirCounter(){
		Open(0.3f);
		// The counter keys join a region number, "Mission" and a mission type. Region 1 type 1 at
		// 2 gives 40 seconds and 630, and region 0 type 0 at 4 gives 2 waves and 430.
		PlayerPrefs.SetInt("1Mission1", 2);
		PlayerPrefs.SetInt("0Mission0", 4);
		room.SelectRegion(1);
		room.SurviveTime();
		Assert.Equal("Survive 40 seconds. SURVIVAL 630", Mission());
		Color[] second = { Color.black, Color.green, Color.black, Color.black, Color.black };
		Assert.Equal(second, room.ui.mission2Sprites.Select(s => s.color));
		Assert.Equal(second, room.ui.mission2Sprites.Select(s => s.GetComponent<UIButton>().defaultColor));
		room.SelectRegion(0);
		room.SurviveWave();
		Assert.Equal("Survive 2 waves. SURVIVAL 430", Mission());
		Assert.Equal(Color.green, room.ui.missionSprites[0].GetComponent<UIButton>().defaultColor);
		// With the counter back at 0, the texts and the reward of 150 return to their base values.
		PlayerPrefs.SetInt("0Mission0", 0);
		room.SurviveWave();
		Assert.Equal("Survive one wave. SURVIVAL 150", Mission());
		room.ProtectTime();
		Assert.Equal("Protect objective for 30 seconds. PROTECTION 150", Mission());
		room.ProtectWave();
		Assert.Equal("Protect objective for one wave. PROTECTION 150", Mission());
		room.KillMission();
		Assert.Equal("Kill number of zombies. KILLING 150", Mission());
	}

	[Fact]
	public void StartMissionHandsTheChoiceOnAndQuitGoesToTheMenu(){
		Open(0.3f);
		room.SurviveTime();
		room.StartMission();
		Assert.Equal(1, PlayerPrefs.GetInt("type"));
		Assert.True(PlayerPrefs.HasKey("region"));
		Assert.True(room.ui.loading.activeSelf);
		Assert.False(room.ui.menu.activeSelf);
		// 0.6 s covers the loading delay; the level loaded is the selected region's scene,
		// "Mission".
		Engine.Run(0.6f);
		Assert.Equal("Mission", Application.loadedLevelName);
		// Loading destroyed every object that was not kept, so a new room is built before Quit is
		// tested.
		Open(0);
		room.Quit();
		Engine.Run(0.6f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void AdButtonsHideOrPlaceTheBannerOnceItsTimeoutHasPassed(){
		Open(0.3f);
		// Before the timeout has passed, the button leaves the banner hidden; one second later,
		// the same call shows it at lower centre.
		room.ShowCenterAds();
		Assert.False(Banner(ads).shown);
		Engine.Run(1f);
		room.ShowCenterAds();
		Assert.True(Banner(ads).shown);
		Assert.Equal(TextAnchor.LowerCenter, Banner(ads).anchor);
		room.DisableAds();
		Assert.False(Banner(ads).shown);
		room.ShowLeftAds();
		Assert.True(Banner(ads).shown);
		Assert.Equal(TextAnchor.LowerLeft, Banner(ads).anchor);
	}
}
