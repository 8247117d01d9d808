/*
 * Runs one stage of level 1. A three-second countdown starts the ball pool, then a clock feeds two
 * power-up sliders while scores and lost lives arrive as messages. Awake reads progress and bonus
 * flags from PlayerPrefs to choose the stage panel and the starting lives. When lives reach zero,
 * or fineDelLivello is called, the end sequence runs through timed Invokes: progress bar, an
 * optional stage-completed panel, then the end menu with record saving. Bonus counters, the rate
 * prompt and interstitial ads depend on the persisted count of games played.
 */
using UnityEngine;
using System.Collections;

public class ManagerLevel1 : MonoBehaviour {

	public GameObject admob;
	public float tempoGame;
	public float deltaTempoGame;
	private float tempoMinSlow;
	public bool checkStart;
	private int score;
	private int vite;
	public UILabel textCountDown;
	private int gamesBonus1;
	private int gamesBonus2;
	private int numeroPartite;
	private int checkRateDone;
	private int stageGame;
	public UILabel level1S1Record;
	private bool checkExtraL;
	private bool checkSlowM;
	private bool checkViteFinite;
	private bool startMoveProgress;
	private bool stageFinito;

	public GameObject scoppioAlto;
	public GameObject scoppioMorteA;
	public GameObject scoppioMorteB;
	public GameObject scoppioMorteC;
	public UILabel scoreText;

	public GameObject panelEndLevel;
	public GameObject panelButtonGame;
	public GameObject panelFrame;
	public GameObject panelAdvice;
	public GameObject panelProgressEndLevel;
	public GameObject panelLevelCompleted;
	public GameObject slowMotionImage;
	public GameObject panelStage1;
	public GameObject panelStage2;
	public GameObject panelStage3;
	public GameObject panelStage4;
	public GameObject panelStage5;
	public UILabel labelStageEndMenu;
	public UILabel scoreTextEnd;
	public GameObject recordMedaglia;
	public GameObject bonusOn;
	public GameObject ratesOn;
	public GameObject timerOn;

	public GameObject iconVita1;
	public GameObject iconVita2;
	public GameObject iconVita3;
	public UISlider extraLife;
	public UISlider slowMotion;
	public UISlider livelloProgresBar;

	public AudioSource cannoneShoot;
	public AudioSource rimbalzoSound;
	public AudioSource morteSound;
	public AudioSource RecordSound;
	public AudioSource MusicaBase;
	public AudioSource LevelProgSound;
	public AudioSource LevelCompletedSound;

	public GameObject settingMenu;
	public Camera cameraSize;
	public bool resize;
	private float temptime;
	private int lifeStartSlow;

	/// <summary>
	/// Static so that viteUpdate can raise it and Update can consume it. Update plays the death
	/// sound once and clears it.
	/// </summary>
	public static bool checkPersaVita=false;

	void Awake () {
		admob.SendMessage("stopAdvice");
		slowMotion.sliderValue = 0f;
		slowMotion.gameObject.SetActive(false);
		extraLife.sliderValue = 0f;
		extraLife.gameObject.SetActive(false);
		// This is the start time for countDown. The digits change 1, 2 and 3 s after Awake.
		temptime = Time.time;

		gamesBonus1 = PlayerPrefs.GetInt("gamesBonus1");
		gamesBonus2 = PlayerPrefs.GetInt("gamesBonus2");
		numeroPartite = PlayerPrefs.GetInt("NumeroPartite");
		checkRateDone = PlayerPrefs.GetInt("CheckRateDone");
		stageGame = PlayerPrefs.GetInt("level1Stage");

		panelStage1.SetActive(false);
		panelStage2.SetActive(false);
		panelStage3.SetActive(false);
		panelStage4.SetActive(false);
		panelStage5.SetActive(false);
		slowMotionImage.SetActive(false);

		// level1Stage selects the stage. A value outside 1 to 5, such as 0 when the key is unset,
		// leaves every stage panel hidden and the record label unchanged.
		if (stageGame == 1) {
			level1S1Record.text = PlayerPrefs.GetInt("level1Stage1Rec").ToString();
			panelStage1.SetActive(true);
			labelStageEndMenu.text = "Stage 1";
		} else if (stageGame == 2) {
			level1S1Record.text = PlayerPrefs.GetInt("level1Stage2Rec").ToString();
			panelStage2.SetActive(true);
			labelStageEndMenu.text = "Stage 2";
		} else if (stageGame == 3) {
			level1S1Record.text = PlayerPrefs.GetInt("level1Stage3Rec").ToString();
			panelStage3.SetActive(true);
			labelStageEndMenu.text = "Stage 3";
		} else if (stageGame == 4) {
			level1S1Record.text = PlayerPrefs.GetInt("level1Stage4Rec").ToString();
			panelStage4.SetActive(true);
			labelStageEndMenu.text = "Stage 4";
		} else if (stageGame == 5) {
			level1S1Record.text = PlayerPrefs.GetInt("level1Stage5Rec").ToString();
			panelStage5.SetActive(true);
			labelStageEndMenu.text = "Stage 5";
		}

		if (PlayerPrefs.GetInt("Bonus2") == 1) {
			extraLife.gameObject.SetActive(true);
		}

		panelFrame.SetActive(true);
		panelEndLevel.SetActive(false);
		panelButtonGame.SetActive(true);
		recordMedaglia.SetActive(false);
		panelProgressEndLevel.SetActive(false);
		panelLevelCompleted.SetActive(false);
		ratesOn.SetActive(false);
		bonusOn.SetActive(false);
		timerOn.SetActive(false);

		// Scales the settings menu against an 800x480 reference and sets the camera height from
		// the aspect ratio. For example, 1600x960 gives a scale of (2, 2), and an orthographic
		// size of 960/1600*10 = 6.
		if (resize) {
			Vector3 scala = settingMenu.transform.localScale;
			scala.x = 1f * (Screen.currentResolution.width / 800f);
			scala.y = 1f * (Screen.currentResolution.height / 480f);
			settingMenu.transform.localScale = scala;
			float larghezza = Screen.currentResolution.width;
			float altezza = Screen.currentResolution.height;
			cameraSize.orthographicSize = altezza / larghezza * 10f;
		}

		settingLife ();
		score = 0;
	}

	/// <summary>
	/// Rating and Bonus1 each add one life above the base of 1. lifeStartSlow is always one below
	/// the starting lives, so the slow-motion slider appears after the first life is lost. With a
	/// single life it is -1, so losing that life (1 to 0) doesn't show the slider.
	/// </summary>
	private void settingLife () {
		bool rateFatto = PlayerPrefs.GetInt("CheckRateDone") == 1;
		bool bonusAttivo = PlayerPrefs.GetInt("Bonus1") == 1;
		if (rateFatto && bonusAttivo) {
			vite = 3;
			lifeStartSlow = 2;
		} else if (rateFatto || bonusAttivo) {
			vite = 2;
			lifeStartSlow = 1;
		} else {
			vite = 1;
			lifeStartSlow = -1;
		}
		settaggioVite ();
	}

	void Start () {
		MusicaBase.Play ();
	}

	void Update () {
		if (checkStart) {
			contaTempo ();
		} else if (!checkViteFinite) {
			countDown ();
		}
		if (slowMotion.gameObject.activeInHierarchy) {
			OnSliderChangeSlowM ();
		}
		if (PlayerPrefs.GetInt("Bonus2") == 1) {
			OnSliderChangeExtraL ();
		}
		if (!checkViteFinite) {
			viteFinite ();
		}
		// checkSlowM becomes true when slowMotionTime finishes. It also keeps calcolaSliderSlowM
		// at 0, so slow motion is used once per scene.
		if (checkSlowM) {
			StopCoroutine("slowMotionTime");
		}
		if (checkPersaVita) {
			morteSound.Play ();
			checkPersaVita = false;
		}
		updateExtraLife ();
		slowMotionGo ();
	}

	/// <summary>
	/// Time since deltaTempoGame plus one frame. For example, Time.time 12, deltaTempoGame 3 and
	/// deltaTime 0.02 give 9.02.
	/// </summary>
	private void contaTempo () {
		tempoGame = Time.time - deltaTempoGame + Time.deltaTime;
	}

	public void scoppioStartMorteA() {
		scoppioMorteA.particleSystem.Play ();
	}
	public void scoppioStartMorteB() {
		scoppioMorteB.particleSystem.Play ();
	}
	public void scoppioStartMorteC() {
		scoppioMorteC.particleSystem.Play ();
	}
	public void scoppioAltoStart() {
		scoppioAlto.particleSystem.Play ();
		cannoneShoot.Play ();
	}

	public void scoreUpdate () {
		rimbalzoSound.Play ();
		score++;
		scoreText.text = score.ToString ();
	}

	/// <summary>
	/// Slows the game to 0.55 speed only while lives remain. WaitForSeconds counts scaled time, so
	/// the 7 s wait lasts about 7/0.55 ≈ 12.7 real seconds before the speed is restored.
	/// </summary>
	private IEnumerator slowMotionTime () {
		if (vite > 0) {
			slowMotionImage.SetActive(true);
			slowMotion.gameObject.SetActive(false);
			Time.timeScale = 0.55f;
		}
		yield return new WaitForSeconds(7f);
		Time.timeScale = 1f;
		checkSlowM = true;
		slowMotionImage.SetActive(false);
	}

	/// <summary>
	/// Handles one lost life, sent as a message by a figure that misses the trampoline.
	/// </summary>
	public void viteUpdate () {
		vite--;
		checkPersaVita = true;
		// Stores the moment the slow-motion slider becomes available, so its fill starts from zero
		// at that point.
		if (vite == lifeStartSlow) {
			tempoMinSlow = tempoGame;
			slowMotion.gameObject.SetActive(true);
		}
		settaggioVite ();
	}

	private void settaggioVite () {
		if (vite == 3) {
			iconVita1.SetActive(true);
			iconVita2.SetActive(true);
			iconVita3.SetActive(true);
		} else if (vite == 2) {
			iconVita1.SetActive(true);
			iconVita2.SetActive(true);
			iconVita3.SetActive(false);
		} else if (vite == 1) {
			iconVita1.SetActive(true);
			iconVita2.SetActive(false);
			iconVita3.SetActive(false);
		} else if (vite == 0) {
			iconVita1.SetActive(false);
			iconVita2.SetActive(false);
			iconVita3.SetActive(false);
		}
	}

	/// <summary>
	/// Runs at most once, because Update checks checkViteFinite first. It also restores time scale
	/// 1, in case the lives ran out during slow motion.
	/// </summary>
	private void viteFinite () {
		if (vite <= 0) {
			checkStart = false;
			checkViteFinite = true;
			Time.timeScale = 1f;
			GetComponent<Level1Pool>().DeActivateItemsAlto ();
			numeroPartite++;
			PlayerPrefs.SetInt("NumeroPartite", numeroPartite);
			slowMotionImage.SetActive(false);
			Invoke("levelProgres", 1.5f);
			// bonusProgres runs now, while levelProgres waits 1.5 s. This means bonusProgres reads
			// level1Stage before levelProgres may advance it.
			bonusProgres ();
		}
	}

	/// <summary>
	/// Public entry for ending the stage from outside with lives left. It runs the same end
	/// sequence but leaves the pool and the time scale alone.
	/// </summary>
	public void fineDelLivello () {
		checkStart = false;
		checkViteFinite = true;
		numeroPartite++;
		PlayerPrefs.SetInt("NumeroPartite", numeroPartite);
		Invoke("levelProgres", 1.5f);
		bonusProgres ();
	}

	private void menuEndSetting () {
		admob.SendMessage("startAdvice");
		panelEndLevel.SetActive(true);
		panelLevelCompleted.SetActive(false);
		panelProgressEndLevel.SetActive(false);
		panelButtonGame.SetActive(false);
		panelFrame.SetActive(false);
		scoreTextEnd.text = score.ToString ();
		recordSet ();
	}

	/// <summary>
	/// The key is built as "level1Stage" + n + "Rec", the same keys Awake reads. A new best score
	/// is saved and the medal appears 2 s later. Stages outside 1 to 5 never record.
	/// </summary>
	private void recordSet () {
		if (stageGame >= 1 && stageGame <= 5) {
			string chiaveRecord = "level1Stage" + stageGame + "Rec";
			if (score > PlayerPrefs.GetInt(chiaveRecord)) {
				PlayerPrefs.SetInt(chiaveRecord, score);
				level1S1Record.text = score.ToString ();
				Invoke("recordOn", 2f);
			}
		}
		if (PlayerPrefs.GetInt("CheckRateDone") == 1) {
			ratesOn.SetActive(true);
		}
		if (PlayerPrefs.GetInt("Bonus1") == 1) {
			bonusOn.SetActive(true);
		}
		if (PlayerPrefs.GetInt("Bonus2") == 1) {
			timerOn.SetActive(true);
		}
	}

	private void recordOn () {
		RecordSound.Play ();
		recordMedaglia.SetActive(true);
	}

	/// <summary>
	/// The progress bar is reset to 0 and filled 1 s later. For a finished stage 1 to 4,
	/// level1Stage is raised by one (stage 2 becomes 3). The completed panel follows at 2.5 s, and
	/// it schedules the menu 3.5 s after that, 6 s in total. Otherwise, including stage 5, the menu
	/// comes after 3.5 s.
	/// </summary>
	private void levelProgres () {
		MusicaBase.Stop ();
		LevelProgSound.Play ();
		livelloProgresBar.sliderValue = 0f;
		panelProgressEndLevel.SetActive(true);
		Invoke("OnSliderLivelloProgresso", 1f);
		for (int stage = 1; stage <= 4; stage++) {
			if (stageGame == stage && stageFinito) {
				PlayerPrefs.SetInt("level1Stage", stage + 1);
				Invoke("stageCompleted", 2.5f);
				return;
			}
		}
		Invoke("menuEndSetting", 3.5f);
	}

	/// <summary>
	/// Counting starts only from stored stage 3 and after rating. A score of at least 45 counts
	/// toward Bonus1 until it is unlocked, and after that a score of at least 50 counts toward
	/// Bonus2. Bonus1 unlocks at 5 counted games and Bonus2 at 10. They add a starting life and
	/// enable the extra-life slider, respectively.
	/// </summary>
	private void bonusProgres () {
		if (PlayerPrefs.GetInt("level1Stage") >= 3 && PlayerPrefs.GetInt("CheckRateDone") == 1) {
			if (score >= 45 && PlayerPrefs.GetInt("Bonus1") == 0) {
				gamesBonus1++;
				PlayerPrefs.SetInt("gamesBonus1", gamesBonus1);
			}
			if (score >= 50 && PlayerPrefs.GetInt("Bonus1") == 1) {
				gamesBonus2++;
				PlayerPrefs.SetInt("gamesBonus2", gamesBonus2);
			}
		}
		if (gamesBonus1 >= 5) {
			PlayerPrefs.SetInt("Bonus1", 1);
		}
		if (gamesBonus2 >= 10) {
			PlayerPrefs.SetInt("Bonus2", 1);
		}
	}

	/// <summary>
	/// From 7 games on, a player who hasn't rated gets the rate prompt instead of an immediate
	/// restart.
	/// </summary>
	private void adviceManager () {
		if (PlayerPrefs.GetInt("NumeroPartite") >= 7 && PlayerPrefs.GetInt("CheckRateDone") == 0) {
			panelEndLevel.SetActive(false);
			panelAdvice.SetActive(true);
		} else {
			chartboostAdviceRestart ();
			Application.LoadLevel (Application.loadedLevel);
		}
	}

	/// <summary>
	/// Shows an interstitial when the game count equals the stored threshold, then moves the
	/// threshold three games ahead. For example, threshold 6 at game 6 shows the ad and stores 9.
	/// </summary>
	private void chartboostAdviceRestart () {
		if (PlayerPrefs.GetInt("NumeroPartite") == PlayerPrefs.GetInt("tempPartiteChart")) {
			int prossimaPartita = PlayerPrefs.GetInt("tempPartiteChart") + 3;
			PlayerPrefs.SetInt("tempPartiteChart", prossimaPartita);
			Chartboost.CBBinding.showInterstitial("default");
		}
	}

	private void stageCompleted () {
		panelLevelCompleted.SetActive(true);
		panelProgressEndLevel.SetActive(false);
		LevelCompletedSound.Play ();
		Invoke("menuEndSetting", 3.5f);
	}

	/// <summary>
	/// Fills over 50 s: at tempoGame 25 it returns 0.5, and it returns 0 once the extra life has
	/// been used.
	/// </summary>
	private float calcolaSliderExtraL () {
		if (!checkExtraL) {
			float valoreFinale = 50f;
			float valoreAttuale = tempoGame;
			return valoreAttuale/valoreFinale;
		} else {
			return 0f;
		}
	}

	private void OnSliderChangeExtraL () {
		extraLife.sliderValue = calcolaSliderExtraL ();
	}

	/// <summary>
	/// Fires only when the slider reads exactly 1. It grants at most one life, capped at 3, then
	/// marks the bonus used and hides the slider even if no life was added.
	/// </summary>
	private void updateExtraLife () {
		if (extraLife.sliderValue==1) {
			checkExtraL=true;
			if (vite<3) {
				vite++;
				settaggioVite ();
			}
			extraLife.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills over 15 s from tempoMinSlow. For example, with the slider enabled at 40 s, tempoGame
	/// 47.5 gives 0.5 and tempoGame 55 gives 1, which slowMotionGo then uses.
	/// </summary>
	private float calcolaSliderSlowM () {
		if (!checkSlowM) {
			float valoreFinale = 15f;
			float valoreAttuale = tempoGame;
			return (valoreAttuale-tempoMinSlow)/valoreFinale;
		} else {
			return 0f;
		}
	}

	private void OnSliderChangeSlowM () {
		slowMotion.sliderValue = calcolaSliderSlowM ();
	}

	/// <summary>
	/// Resetting to 0 before starting the coroutine keeps the next frame from starting it again.
	/// </summary>
	private void slowMotionGo () {
		if (slowMotion.sliderValue==1) {
			slowMotion.sliderValue = 0f;
			StartCoroutine("slowMotionTime");
		}
	}

	/// <summary>
	/// Gives score divided by nBall times three. palleTotali is a float, so the division isn't
	/// integer division. For example, nBall 20 gives 60, and a score of 30 fills half the bar.
	/// </summary>
	private float calcolaLivelloProgresso () {
		float palleTotali = GetComponent<Level1Pool>().nBall * 3;
		return score/palleTotali;
	}

	private void OnSliderLivelloProgresso () {
		livelloProgresBar.sliderValue = calcolaLivelloProgresso ();
	}

	private void reStart () {
		Application.LoadLevel (Application.loadedLevel);
	}

	private void buttonQuit () {
		Chartboost.CBBinding.showInterstitial("default");
		Application.LoadLevel ("quit");
	}

	private void buttonMenu () {
		admob.SendMessage("stopAdvice");
		Chartboost.CBBinding.showInterstitial("default");
		Application.LoadLevel ("Menu");
	}

	/// <summary>
	/// The flag is saved before the store page opens. From the next game on, settingLife adds a
	/// life, and bonusProgres can start counting.
	/// </summary>
	private void buttonRate () {
		PlayerPrefs.SetInt("CheckRateDone", 1);
		panelAdvice.SetActive(false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.DrariLia.MadBounces");
	}

	private void reStartEndLevel () {
		adviceManager ();
	}

	/// <summary>
	/// Shows 2, then 1, then 0 as each second after Awake passes. Past 3 s it calls gameStart and
	/// hides the label on every frame this still runs.
	/// </summary>
	private void countDown () {
		if (temptime + 3f < Time.time) {
			textCountDown.text = "0";
			GetComponent<Level1Pool>().gameStart ();
			textCountDown.gameObject.SetActive(false);
		} else if (temptime + 2f < Time.time) {
			textCountDown.text = "1";
		} else if (temptime + 1f < Time.time) {
			textCountDown.text = "2";
		}
	}

	public void stagePassato () {
		stageFinito = true;
	}
}
