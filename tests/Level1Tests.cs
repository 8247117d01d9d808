/*
 * Drives the level-one stage through the caricamentoLevel scene with preset PlayerPrefs, then
 * waits simulated time and checks what the ManagerLevel1 on _GameManager shows, says and stores.
 * Each test starts from Load, which writes the values the menu would leave and then lets the
 * test's own pairs override them. Tap presses a named handler on a named object, and Said returns
 * scene, sound, burst, banner and ad lines as text. Most waits are set just past the moments when
 * jumpers launch, about three seconds apart.
 */
using UnityEngine;
using Xunit;

public class Level1Tests : GameTest {

	/// <summary>Loads the stage as the menu leaves it: levelRecord and level1Stage 1, unless given.</summary>
	ManagerLevel1 Load (params (string, int)[] prefs) {
		// The defaults are written first, so a pair passed in for the same key, such as
		// level1Stage 2, replaces them.
		Prefs(("levelRecord", 1), ("level1Stage", 1));
		Prefs(prefs);
		Scenes.Load("caricamentoLevel");
		return Get<ManagerLevel1>("_GameManager");
	}

	[Fact]
	public void StageStartShowsTheSavedStageThenCountsDown () {
		ManagerLevel1 level = Load(("level1Stage", 2), ("level1Stage2Rec", 17));
		Assert.True(level.panelStage2.activeSelf);
		Assert.False(level.panelStage1.activeSelf);
		Assert.Equal("17", level.level1S1Record.text);
		Assert.Equal("Stage 2", level.labelStageEndMenu.text);
		Scenes.Wait(0.02f);
		// Right after loading, the log holds only the scene load, the banner stop and the base
		// music.
		Assert.Equal("scene caricamentoLevel\nbanner stopAdvice\nsound MusicaBase\n", Said());
		string counted = "";
		// Collects each new countdown text until checkStart turns true. The loop is capped at 200
		// frames of 0.02 s, which is 4 s, so a countdown that never ends fails on the string
		// instead of hanging.
		for (int i = 0; i < 200 && !level.checkStart; i++) {
			Scenes.Wait(0.02f);
			if (!counted.EndsWith(level.textCountDown.text)) {
				counted += level.textCountDown.text;
			}
		}
		// Three, two and one, with repeats dropped by the EndsWith check, give 210.
		Assert.Equal("210", counted);
		Assert.False(level.textCountDown.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(0, 0, 1)]
	[InlineData(1, 0, 2)]
	[InlineData(0, 1, 2)]
	[InlineData(1, 1, 3)]
	public void LivesComeFromRatingAndBonus1 (int rate, int bonus1, int lives) {
		ManagerLevel1 level = Load(("CheckRateDone", rate), ("Bonus1", bonus1));
		// Lives are 1 plus rating plus Bonus1. The row (1, 1, 3) shows all three icons, and (0, 0,
		// 1) shows only the first.
		Assert.Equal(new[] { true, lives >= 2, lives == 3 }, new[] { level.iconVita1.activeSelf, level.iconVita2.activeSelf, level.iconVita3.activeSelf });
	}

	[Fact]
	public void AJumperLeavesEveryThreeSecondsWithBurstAndCannon () {
		Load();
		Tap("Trampoline", "MoveLt");
		Scenes.Wait(3.1f);
		Assert.EndsWith("burst scoppioAlto\nsound cannoneShoot\n", Said());
		Vector3 start = GameObject.Find("ManAlto(Clone)").transform.position;
		// Just after launch, the first jumper is high on the left, with x from -2 to -1.7 and y
		// from 8.5 to 10.
		Assert.InRange(start.x, -2f, -1.7f);
		Assert.InRange(start.y, 8.5f, 10f);
		Scenes.Wait(3f);
		// By the second launch the first jumper has bounced, so the bounce sound comes before the
		// next burst and cannon, and two jumpers are active.
		Assert.EndsWith("sound rimbalzoSound\nburst scoppioAlto\nsound cannoneShoot\n", Said());
		Assert.Equal(2, Engine.objects.FindAll(o => o.name == "ManAlto(Clone)" && o.activeSelf).Count);
	}

	[Fact]
	public void TheTrampolineMovesBetweenTheThreeStops () {
		Load();
		Transform trampoline = GameObject.Find("Trampoline").transform;
		string stops = "";
		foreach (string move in new[] { "MoveLt", "MoveLt", "MoveRt", "MoveRt", "MoveRt" }) {
			Tap("Trampoline", move);
			stops += trampoline.position.x + " ";
		}
		// The stops are 0, 5 and 10. A move past either end leaves the trampoline where it is,
		// which gives the repeated 0 and 10.
		Assert.Equal("0 0 5 10 10 ", stops);
	}

	[Fact]
	public void TheTrampolineUnderALandingJumperSendsItOnAndScores () {
		ManagerLevel1 level = Load();
		Tap("Trampoline", "MoveLt");
		// With the trampoline at x 0, the first jumper has landed, scored 1, and is moving right,
		// between 0.1 and 5.
		Scenes.Wait(5.2f);
		Assert.Equal("1", level.scoreText.text);
		Assert.Contains("sound rimbalzoSound", Said());
		Assert.InRange(GameObject.Find("ManAlto(Clone)").transform.position.x, 0.1f, 5f);
	}

	[Fact]
	public void AMissCostsALifeThenTheSlowMotionMeterRunsOnce () {
		// With no tap the trampoline is not under the first jumper, so it is missed. The rating
		// gives two lives, and losing one hides the second icon.
		ManagerLevel1 level = Load(("CheckRateDone", 1));
		Scenes.Wait(5.2f);
		string said = Said();
		Assert.Contains("burst scoppioMorteA", said);
		Assert.Contains("sound morteSound", said);
		Assert.Null(GameObject.Find("ManAlto(Clone)"));
		Assert.False(level.iconVita2.activeSelf);
		Assert.True(level.slowMotion.gameObject.activeSelf);
		// With any levelRecord but 1, later misses cost nothing.
		PlayerPrefs.SetInt("levelRecord", 2);
		// The meter reads about half after 7.5 s. By 15.1 s it has fired, slowing time to 0.55 and
		// hiding itself, and 12.8 s later the time scale is back at 1.
		Scenes.Wait(7.5f);
		Assert.InRange(level.slowMotion.sliderValue, 0.45f, 0.55f);
		Scenes.Wait(7.6f);
		Assert.Equal(0.55f, Time.timeScale);
		Assert.True(level.slowMotionImage.activeSelf);
		Assert.False(level.slowMotion.gameObject.activeSelf);
		Scenes.Wait(12.8f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(level.slowMotionImage.activeSelf);
	}

	[Fact]
	public void WithBonus2TheExtraLifeMeterGivesALifeWhenFull () {
		// levelRecord 2 makes misses free. Two lives keep the third icon hidden until the meter
		// fills, which is half done at 28 s and full by 53.2 s.
		ManagerLevel1 level = Load(("levelRecord", 2), ("CheckRateDone", 1), ("Bonus2", 1));
		Scenes.Wait(28f);
		Assert.InRange(level.extraLife.sliderValue, 0.49f, 0.51f);
		Assert.False(level.iconVita3.activeSelf);
		Scenes.Wait(25.2f);
		Assert.True(level.iconVita3.activeSelf);
		Assert.False(level.extraLife.gameObject.activeSelf);
	}

	[Fact]
	public void GameOverStopsTheJumpersThenShowsProgressAndTheEndMenu () {
		// Rating and Bonus1 give three lives. Three jumpers that each score once and are then
		// missed give a score of 3 and a game over, beating the stored record of 2.
		ManagerLevel1 level = Load(("CheckRateDone", 1), ("Bonus1", 1), ("level1Stage1Rec", 2), ("gamesBonus2", 10));
		// At x 0 each jumper scores there, then is missed at x 5.
		Tap("Trampoline", "MoveLt");
		Scenes.Wait(13.2f);
		Assert.Contains("burst scoppioMorteB", Said());
		Assert.Equal("3", level.scoreText.text);
		Assert.Null(GameObject.Find("ManAlto(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumeroPartite"));
		// With gamesBonus2 at 10, the game over sets Bonus2 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Bonus2"));
		Scenes.Wait(2.6f);
		// The progress bar is the score over 60, so 3 / 60 = 0.05.
		Assert.Equal(3f / 60f, level.livelloProgresBar.sliderValue);
		Scenes.Wait(2.5f);
		Assert.True(level.panelEndLevel.activeSelf);
		Assert.False(level.panelFrame.activeSelf);
		Assert.Equal("3", level.scoreTextEnd.text);
		Assert.Equal(3, PlayerPrefs.GetInt("level1Stage1Rec"));
		Assert.True(level.ratesOn.activeSelf && level.bonusOn.activeSelf && level.timerOn.activeSelf);
		// The medal and the record sound come only after a further 2.1 s.
		Assert.False(level.recordMedaglia.activeSelf);
		Scenes.Wait(2.1f);
		Assert.True(level.recordMedaglia.activeSelf);
		Assert.Contains("sound RecordSound", Said());
	}

	[Fact]
	public void WhenThePoolIsDoneWithLivesLeftTheStageIsPassed () {
		ManagerLevel1 level = Load(("levelRecord", 2));
		// With misses free, 64 s lets the whole pool pass, so the stage moves to 2 and one game is
		// counted. The completed panel follows 2.6 s later, and the end menu 3.5 s after that.
		Scenes.Wait(64f);
		Assert.Equal(2, PlayerPrefs.GetInt("level1Stage"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumeroPartite"));
		Scenes.Wait(2.6f);
		Assert.True(level.panelLevelCompleted.activeSelf);
		Assert.Contains("sound LevelCompletedSound", Said());
		Scenes.Wait(3.5f);
		Assert.True(level.panelEndLevel.activeSelf);
	}

	[Fact]
	public void RestartAsksForARatingAfterSevenGamesElseShowsTheAdOnItsTurn () {
		ManagerLevel1 level = Load(("NumeroPartite", 7), ("tempPartiteChart", 7));
		// Seven games played bring up the advice panel on restart. It is closed here so that the
		// check sees the restart reopen it.
		level.panelAdvice.SetActive(false);
		Scenes.Wait(0.02f);
		Tap("_GameManager", "reStartEndLevel");
		Assert.True(level.panelAdvice.activeSelf);
		Said();
		Tap("_GameManager", "buttonRate");
		Assert.Equal(1, PlayerPrefs.GetInt("CheckRateDone"));
		Assert.False(level.panelAdvice.activeSelf);
		Assert.StartsWith("url https://", Said());
		Tap("_GameManager", "reStartEndLevel");
		Scenes.Wait(0.02f);
		Assert.StartsWith("interstitial default\nscene caricamentoLevel\n", Said());
		// Showing the ad moves tempPartiteChart from 7 to 10, so the next restart shows no ad and
		// plays the base music instead.
		Assert.Equal(10, PlayerPrefs.GetInt("tempPartiteChart"));
		Tap("_GameManager", "reStartEndLevel");
		Scenes.Wait(0.02f);
		Assert.Equal("sound MusicaBase\nscene caricamentoLevel\nbanner stopAdvice\n", Said());
	}

	[Theory]
	[InlineData("reStart", "scene caricamentoLevel\n")]
	[InlineData("buttonMenu", "banner stopAdvice\ninterstitial default\nscene Menu\n")]
	[InlineData("buttonQuit", "interstitial default\nscene quit\n")]
	public void EndMenuButtonsLeaveTheStage (string button, string said) {
		Load();
		Scenes.Wait(0.02f);
		// The output of loading is dropped so that each row compares only what its button causes.
		Said();
		Tap("_GameManager", button);
		Scenes.Wait(0.02f);
		Assert.StartsWith(said, Said());
	}
}
