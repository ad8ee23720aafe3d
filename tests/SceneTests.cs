/*
 * Checks that a PlayerInfo save string round-trips every field. Then tests the mission scene from
 * Scenes.Mission: objective and player damage sent through SendMessage, the ragdoll's dissolve and
 * removal, the weapon rack, and the splash scene's delayed load. Find searches Engine.objects by
 * name, so a destroyed object reads as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests {

	[Fact]
	public void SaveRoundTripsEveryFieldAndEmptyInputThrows(){
		PlayerInfo info = new PlayerInfo{ money = 1, tokens = 2, damage = 3, range = 4, clip = 5, zoom = 6, stability = 7, mission = 8,
			skins = new List<bool>{ true, false }, skin = 1 };
		PlayerInfo back = PlayerInfo.Deserialize(info.Serialize());
		Assert.Equal("1 2 3 4 5 6 7 8 1", string.Join(" ", back.money, back.tokens, back.damage, back.range, back.clip, back.zoom, back.stability, back.mission, back.skin));
		Assert.Equal(info.skins, back.skins);
		// An empty save string must throw rather than give a default PlayerInfo.
		Assert.ThrowsAny<Exception>(() => PlayerInfo.Deserialize(""));
	}
}

public class MissionSceneTests : World {
	MissionManager room;

	public MissionSceneTests(){
		room = Scenes.Mission();
		Engine.Run(0.1f);
	}

	static GameObject Find(string name){
		return Engine.objects.Find(o => o.name == name);
	}

	[Fact]
	public void DamageToTheObjectiveShowsOnTheBarAndFailsTheMissionAtZero(){
		GameObject objective = Find("Objective");
		// 50 damage against 100 health gives a bar of 0.5; the second 50 brings health to zero,
		// fails the mission and leaves the wreck clone.
		objective.SendMessage("DoDamage", 50);
		Assert.Equal(0.5f, room.ui.objectHealth.value);
		Assert.False(room.ui.missionFailed.activeSelf);
		Assert.Null(Find("Wreck(Clone)"));
		objective.SendMessage("DoDamage", 50);
		Assert.True(room.ui.missionFailed.activeSelf);
		Assert.Equal(objective.transform.position, Find("Wreck(Clone)").transform.position);
	}

	[Fact]
	public void DamageToThePlayerFogsTheGlassOnly(){
		// Player damage shows only as glass alpha: 50 of 100 gives 0.5, and the objective bar
		// stays at 1.
		Find("Player").SendMessage("DoDamage", 50);
		Assert.Equal(0.5f, Find("Glass").GetComponent<UITexture>().alpha);
		Assert.Equal(1f, room.ui.objectHealth.value);
	}

	[Fact]
	public void RagdollDissolvesAfterItsTimeoutThenIsDestroyed(){
		GameObject zombie = Find("Zombie");
		Material skin = zombie.GetComponent<Renderer>().material;
		// At 1.8 s nothing has dissolved; by 3.3 s _SliceAmount lies between 0.3 and 0.6; by 5.3 s
		// it holds 0.99 and the zombie is destroyed.
		Engine.Run(1.8f);
		Assert.Equal(0f, skin.GetFloat("_SliceAmount"));
		Engine.Run(1.5f);
		Assert.InRange(skin.GetFloat("_SliceAmount"), 0.3f, 0.6f);
		// Object's implicit bool turns false once Destroy has marked the object.
		Assert.True(zombie);
		Engine.Run(2f);
		Assert.Equal(0.99f, skin.GetFloat("_SliceAmount"));
		Assert.False(zombie);
	}

	[Fact]
	public void RandomWeaponActivatesExactlyOne(){
		Assert.Single(Find("WeaponRack").GetComponent<RandomWeapon>().weapons, w => w.activeSelf);
	}

	[Fact]
	public void SkipSceneLoadsItsSceneAfterATenthOfASecondKeepingTheAdManager(){
		MyAdsManager ads = Scenes.Ads();
		Scenes.Make("Splash").AddComponent<SkipScene>().scene = "Upgrades";
		// No load happens within 0.05 s, but one has happened by 0.15 s.
		Engine.Run(0.05f);
		Assert.Null(Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Upgrades", Application.loadedLevelName);
		Assert.True(ads.gameObject);
		// LoadLevel destroyed the splash object and removed it from Engine.objects, while the ad
		// object survived.
		Assert.Null(Find("Splash"));
	}
}
