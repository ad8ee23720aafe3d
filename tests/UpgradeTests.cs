/*
 * Tests UpgradeManager on a save equal to Program's starting one, opened after the ad object has
 * run for 10.5 s. Saved reads back the stored PlayerInfo, so each assertion on it checks what was
 * written, not only the labels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests : World {
	MyAdsManager ads;
	UpgradeManager screen;

	public UpgradeTests(){
		Save(new PlayerInfo{ money = 2000, damage = 3, zoom = 2, range = 1, stability = 2, clip = 4, skins = new List<bool>{ true, false, true } });
		ads = Scenes.Ads();
		Engine.Run(10.5f);
		screen = Scenes.Upgrades();
		Engine.Run(0.1f);
	}

	[Fact]
	public void StartShowsLevelsPricesSkinAndMoney(){
		UpgradeManager.UI ui = screen.ui;
		Assert.Equal("3 2 1 2 4", string.Join(" ", ui.damageLvl.text, ui.zoomLvl.text, ui.rangeLvl.text, ui.stabilityLvl.text, ui.clipLvl.text));
		// These prices are for the current levels; damage goes from 450 at level 3 to 800 at level
		// 4.
		Assert.Equal("450$ 250$ 60$ 220$ 1280$", string.Join(" ", ui.damagePrice.text, ui.zoomPrice.text, ui.rangePrice.text, ui.stabilityPrice.text, ui.clipPrice.text));
		Assert.Equal("RIFLE", ui.skinName.text);
		Assert.Equal(new[]{ true, false, false }, screen.weapons.Select(w => w.activeSelf));
		Assert.Equal("2000 $", ui.money.text);
		// "Upgrdes" is the value the screen writes under "from", compared as it stands.
		Assert.Equal("Upgrdes", PlayerPrefs.GetString("from"));
		Assert.Equal(TextAnchor.LowerLeft, Banner(ads).anchor);
		Assert.Equal(1, Field(ads, "calledMenu"));
	}

	[Fact]
	public void UpgradesSpendMoneyAndSaveUnlessTooLittleIsLeft(){
		screen.UpgradeDamage();
		Assert.Equal("1550 $ 4 800$", screen.ui.money.text+" "+screen.ui.damageLvl.text+" "+screen.ui.damagePrice.text);
		Assert.Equal(1550, Saved().money);
		Assert.Equal(4, Saved().damage);
		screen.UpgradeZoom();
		screen.UpgradeRange();
		// Zoom 250, range 60 and stability 220 take 1550 down to 1020, which is short of the
		// clip's 1280, so that upgrade is refused.
		screen.UpgradeStability();
		// 1020 left, the clip costs 1280.
		screen.UpgradeClip();
		PlayerInfo saved = Saved();
		Assert.Equal("1020 3 2 3 4", string.Join(" ", saved.money, saved.zoom, saved.range, saved.stability, saved.clip));
		Assert.Equal("1020 $", screen.ui.money.text);
	}

	[Fact]
	public void SkinArrowsStepThroughUnlockedSkinsOnly(){
		// Skins are { true, false, true }: moving left from 0 skips the locked 1 and wraps to 2,
		// and moving right from 0 also lands on 2.
		screen.SkinLeft();
		Assert.Equal("HUNTER", screen.ui.skinName.text);
		Assert.Equal(new[]{ false, false, true }, screen.weapons.Select(w => w.activeSelf));
		Assert.Equal(2, Saved().skin);
		screen.SkinLeft();
		Assert.Equal(0, Saved().skin);
		screen.SkinRight();
		Assert.Equal(2, Saved().skin);
	}

	[Fact]
	public void RewardedAdAddsFourHundred(){
		// The rewarded ad finishes at once and adds 400, so 2000 becomes 2400.
		screen.AdsMore();
		Assert.Equal("2400 $", screen.ui.money.text);
		Assert.Equal(2400, Saved().money);
	}

	[Fact]
	public void BackAndSkinsShowLoadingThenLoadTheirLevel(){
		screen.Skins();
		Assert.False(screen.ui.menuObj.activeSelf);
		Assert.True(screen.ui.loadingObj.activeSelf);
		// The level loads between 0.4 and 0.6 s after the button is pressed.
		Engine.Run(0.4f);
		Assert.Null(Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Chest", Application.loadedLevelName);
		screen = Scenes.Upgrades();
		Engine.Run(0.1f);
		screen.Back();
		Engine.Run(0.6f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
