/*
 * Runs a time-driven game scene. One accumulated clock fills three sliders each frame, and Update
 * also copies the score and lives onto the UI and freezes time when no lives remain. Lives, score
 * and the lost-life flag are static, so other scripts can change them directly, and the next
 * Update shows the change. When the extra-life slider fills it grants one life. A set lost-life
 * flag starts a brief near-freeze.
 */
using UnityEngine;
using System.Collections;

public class Manager : MonoBehaviour {

	public GameObject ManAlto;

	public float tempoGame;
	public static int vite;
	public static int score=0;
	public static bool checkPersaVita;
	private bool checkExtraL=false;

	public GameObject scoppioAlto;
	public GameObject scoppioMedio;
	public GameObject scoppioBasso;
	public UILabel scoreText;

	public GameObject iconVita1;
	public GameObject iconVita2;
	public GameObject iconVita3;
	public UISlider extraLife;
	public UISlider easyGame;
	public UISlider slowMotion;

	void Awake () {
		// Static fields and the time scale survive scene reloads, so they are reset here.
		vite= 3;
		score=0;
		Time.timeScale = 1f;
	}

	void Start () {
	}

	void Update () {
		contaTempo ();
		Debug.Log (tempoGame);
		OnSliderChangeExtraL ();
		OnSliderChangeSlowM ();
		
		OnSliderChangeEasyG ();
		scoreUpdate ();
		viteUpdate ();
		viteFinite ();
		// While checkPersaVita stays set, every frame starts another copy of the coroutine until
		// the first copy clears the flag.
		if (checkPersaVita) {
			StartCoroutine("contaPausaMorte");
		}
		updateExtraLife ();
	}

	private void contaTempo () {
		tempoGame = tempoGame + Time.deltaTime;
	}

	private void reStart () {
		Application.LoadLevel (Application.loadedLevel);
	}
	
	private void buttonStart () {
		GetComponent<BallPoll>().gameStart ();
	}

	private void buttonQuit () {
		Application.Quit ();
	}

	public void scoppioAltoStart() {
		scoppioAlto.particleSystem.Play ();
	}
	public void scoppioMedioStart() {
		scoppioMedio.particleSystem.Play ();
	}
	public void scoppioBassoStart() {
		scoppioBasso.particleSystem.Play ();
	}

	public void scoreUpdate () {
		scoreText.text = score.ToString ();
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so at a time scale of 0.01 the 0.002 s wait lasts about
	/// 0.2 real seconds.
	/// </summary>
	private IEnumerator contaPausaMorte () {
		Time.timeScale = 0.01f;	
		yield return new WaitForSeconds(0.002f);
		checkPersaVita=false;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// A value outside 0 to 3 leaves the icons as they were.
	/// </summary>
	public void viteUpdate () {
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

	public void viteFinite () {
		// A time scale of 0 stops the game until a reload's Awake sets it back.
		if (vite == 0) {
			Time.timeScale=0f;
		}	
	}

	/// <summary>
	/// Gives the fraction of a 60 s fill: at tempoGame 30 it returns 0.5. Once checkExtraL is set,
	/// it stays 0 for the rest of the scene.
	/// </summary>
	private float calcolaSliderExtraL () {
		if (!checkExtraL) {
			float valoreIniziale = 0;
			float valoreFinale = 60;
			float valoreAttuale = tempoGame;
			return (valoreAttuale-valoreIniziale)/(valoreFinale-valoreIniziale);
		} else {
			return 0f;
		}

	}
	
	private void OnSliderChangeExtraL () {
			extraLife.sliderValue = calcolaSliderExtraL ();
	}
	
	/// <summary>
	/// Fires only on a frame where the slider reads exactly 1. Below 3 lives one life is added; at
	/// 3 the slider is reset to 0 instead. Either way, checkExtraL stops further filling.
	/// </summary>
	private void updateExtraLife () {
		if (extraLife.sliderValue==1) {
			checkExtraL=true;
			if (vite<3) {
				vite++;
			}else {
				extraLife.sliderValue = 0f;
			}
		}
	}

	/// <summary>
	/// Fills over 35 s: at tempoGame 17.5 it returns 0.5. Nothing here stops it from filling again.
	/// </summary>
	private float calcolaSliderSlowM () {
		float valoreIniziale = 0;
		float valoreFinale = 35;
		float valoreAttuale = tempoGame;
		return (valoreAttuale-valoreIniziale)/(valoreFinale-valoreIniziale);
	}
	
	private void OnSliderChangeSlowM () {
		slowMotion.sliderValue = calcolaSliderSlowM ();
	}

	/// <summary>
	/// Fills over 20 s, so this slider is full first, at tempoGame 20.
	/// </summary>
	private float calcolaSliderEasyG () {
		float valoreIniziale = 0;
		float valoreFinale = 20;
		float valoreAttuale = tempoGame;
		return (valoreAttuale-valoreIniziale)/(valoreFinale-valoreIniziale);
	}
	
	private void OnSliderChangeEasyG () {
		easyGame.sliderValue = calcolaSliderEasyG ();
	}

}
