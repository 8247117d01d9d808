/*
 * Checks the Menu scene's MenuManager. It covers what a first launch writes to PlayerPrefs and
 * shows, how each button opens its panel alone, which bonus panel the rating and bonus values
 * pick, and what play, reset and quit do. Load drops the output of loading, so each test sees only
 * what comes after it.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	MenuManager Load () {
		Scenes.Load("Menu");
		Said();
		return Get<MenuManager>("_MenuManager");
	}

	[Fact]
	public void FirstLaunchSeedsTheStageHidesThePanelsAndShowsTheBannerLater () {
		// With a 1600 by 960 resolution, settingMenu is scaled to 2 on x and y.
		Screen.currentResolution = new Resolution { width = 1600, height = 960 };
		MenuManager menu = Load();
		Assert.False(menu.menuAdvice.activeSelf || menu.menuBonus.activeSelf || menu.menuLevel.activeSelf || menu.menuTask.activeSelf);
		Assert.False(menu.stageOn.activeSelf || menu.levelOn.activeSelf || menu.bonusOn.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("levelRecord"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1Stage"));
		Assert.Equal(":   St.1", menu.RecordStage.text);
		Assert.Equal(new[] { 2f, 2f }, new[] { menu.settingMenu.transform.localScale.x, menu.settingMenu.transform.localScale.y });
		// The banner appears between 4.9 and 5.1 s. Until then the fade material's alpha
		// ping-pongs on Time.time / 2.
		Scenes.Wait(4.9f);
		Assert.Equal("", Said());
		Assert.Equal(Mathf.PingPong(Time.time / 2, 1), menu.fadeMat.color.a);
		Scenes.Wait(0.2f);
		Assert.Equal("banner showAdvice\n", Said());
	}

	[Fact]
	public void EachButtonShowsItsPanelAloneWithAShortHighlight () {
		MenuManager menu = Load();
		Tap("_MenuManager", "buttonLevel");
		Assert.True(menu.menuLevel.activeSelf && menu.levelOn.activeSelf);
		// The highlight is gone within 0.36 s.
		Scenes.Wait(0.36f);
		Assert.False(menu.levelOn.activeSelf);
		// The stage is read when the button is pressed, so 3 shows stage3Lab and ":   St.3".
		PlayerPrefs.SetInt("level1Stage", 3);
		Tap("_MenuManager", "buttonStage");
		Assert.True(menu.menuTask.activeSelf && menu.stageOn.activeSelf && menu.stage3Lab.activeSelf);
		Assert.False(menu.menuLevel.activeSelf || menu.stage1Lab.activeSelf);
		Assert.Equal(":   St.3", menu.RecordStage.text);
		Tap("_MenuManager", "buttonBonus");
		Assert.True(menu.menuBonus.activeSelf && menu.bonusOn.activeSelf);
		Assert.False(menu.menuTask.activeSelf);
	}

	[Theory]
	[InlineData(0, 0, 0, "bonusRate")]
	[InlineData(1, 0, 0, "bonusL1")]
	[InlineData(1, 1, 0, "bonusL2")]
	[InlineData(1, 1, 1, "bonusLevel2")]
	public void TheBonusPanelFollowsRatingAndBonuses (int rate, int bonus1, int bonus2, string shown) {
		MenuManager menu = Load();
		// No rating picks bonusRate, and a rating alone picks bonusL1. Adding Bonus1 picks
		// bonusL2, and adding Bonus2 as well picks bonusLevel2.
		Prefs(("CheckRateDone", rate), ("Bonus1", bonus1), ("Bonus2", bonus2));
		Tap("_MenuManager", "buttonBonus");
		foreach (GameObject panel in new[] { menu.bonusRate, menu.bonusL1, menu.bonusL2, menu.bonusLevel2 }) {
			Assert.Equal(panel.name == shown, panel.activeSelf);
		}
	}

	[Fact]
	public void ModesShowTheAdviceAndEntryHidesIt () {
		MenuManager menu = Load();
		Tap("_MenuManager", "HeroMode");
		Assert.True(menu.menuAdvice.activeSelf);
		Tap("_MenuManager", "EntryMode");
		Assert.False(menu.menuAdvice.activeSelf);
		Tap("_MenuManager", "ArcadeMode");
		Assert.True(menu.menuAdvice.activeSelf);
	}

	[Fact]
	public void PlayLoadsTheLevelOnlyWhenLevelRecordIsOne () {
		Load();
		PlayerPrefs.SetInt("levelRecord", 2);
		Tap("_MenuManager", "buttonPlay");
		Scenes.Wait(0.02f);
		// With levelRecord 2 nothing loads, and loadedLevel stays 0.
		Assert.Equal(0, Application.loadedLevel);
		PlayerPrefs.SetInt("levelRecord", 1);
		Tap("_MenuManager", "buttonPlay");
		Scenes.Wait(0.02f);
		Assert.StartsWith("scene caricamentoLevel\n", Said());
	}

	[Fact]
	public void ResetPutsTheProgressBack () {
		Load();
		string[] keys = { "level1Stage1Rec", "level1Stage2Rec", "level1Stage3Rec", "level1Stage4Rec", "level1Stage5Rec",
			"gamesBonus1", "gamesBonus2", "CheckRateDone", "Bonus1", "Bonus2", "NumeroPartite" };
		foreach (string key in keys) {
			PlayerPrefs.SetInt(key, 9);
		}
		PlayerPrefs.SetInt("level1Stage", 4);
		// Reset zeroes all eleven keys, sets level1Stage back to 1 and sets tempPartiteChart to 3.
		Tap("_MenuManager", "buttonReset");
		foreach (string key in keys) {
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("level1Stage"));
		Assert.Equal(3, PlayerPrefs.GetInt("tempPartiteChart"));
	}

	[Fact]
	public void QuitShowsTheInterstitialThenTheQuitSceneEndsTheGame () {
		Load();
		Tap("_MenuManager", "buttonQuit");
		Scenes.Wait(0.02f);
		Assert.Equal("interstitial default\nscene quit\n", Said());
		// The quit scene ends the game between 1.47 and 1.57 s after the press.
		Scenes.Wait(1.45f);
		Assert.False(Engine.quit);
		Scenes.Wait(0.1f);
		Assert.True(Engine.quit);
	}
}
