/*
 * Drives the main menu, with PlayerPrefs as the shared state. Awake hides every submenu and
 * highlight, seeds the record keys and shows the stored stage label. Start restores time scale,
 * stores a games counter and schedules an ad call after five seconds. The button handlers switch
 * which submenu is active and start a short highlight coroutine. setStageLevel and setBonusLevel
 * read the keys that buttonReset rewrites. Update pulses the alpha of the fade material every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {
	//variabili oggetti
	public GameObject admob;

	public GameObject menuAdvice;

	public GameObject menuBonus;
	public GameObject menuLevel;
	public GameObject menuTask;
	
	public GameObject stageOn;
	public GameObject levelOn;
	public GameObject bonusOn;
	
	public GameObject stage1Lab;
	public GameObject stage2Lab;
	public GameObject stage3Lab;
	public GameObject stage4Lab;
	public GameObject stage5Lab;
	
	public UILabel RecordStage;
	
	public GameObject bonusRate;
	public GameObject bonusL1;
	public GameObject bonusL2;
	public GameObject bonusLevel2;
	
	public Material fadeMat;
	
	public GameObject settingMenu;
	
	public bool resize = false;
	
	private int tempNumeroPartiteChartboost;
	
	
	// Use this for initialization
	void Awake () {
		
		menuAdvice.SetActive(false);
		menuBonus.SetActive(false);
		menuLevel.SetActive(false);
		menuTask.SetActive(false);
		stageOn.SetActive(false);
		levelOn.SetActive(false);
		bonusOn.SetActive(false);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run both keys start at 1.
		if(PlayerPrefs.GetInt("levelRecord")== 0) {
			
			PlayerPrefs.SetInt("levelRecord",1);
			
		}
		
		if(PlayerPrefs.GetInt("level1Stage")== 0) {
			
			PlayerPrefs.SetInt("level1Stage",1);
			
		}
		
		setStageLevel();
		
		// Scales the settings menu against an 800x480 layout. At 1600x960, both axes become 2.
		if(resize) {
			Vector3 newscaleSet = settingMenu.transform.localScale;	
			newscaleSet.x = 1f*(Screen.currentResolution.width/800f);
			newscaleSet.y = 1f*(Screen.currentResolution.height/480f);
			settingMenu.transform.localScale = newscaleSet;		
		}
		
	}
	
	
	void Start () {
	
		// Time scale must be 1 for the scaled Invoke delay below and the WaitForSeconds in
		// tastoPremuto to run at normal speed.
		Time.timeScale =1;
		
		
		tempNumeroPartiteChartboost = PlayerPrefs.GetInt("NumeroPartite");
		// Stores the games counter plus 3. A counter of 4 writes 7, and buttonReset writes 3 to
		// match its zeroed counter.
		PlayerPrefs. SetInt("tempPartiteChart",tempNumeroPartiteChartboost+3 );
		
		
		Invoke("showAdmob",5);
		
	}
	
	void showAdmob() {
		
		
		
		// SendMessage logs an error if no component on the admob object has a showAdvice method.
		admob.SendMessage("showAdvice");
				
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//muove in goccia del logo.
		fadeMov();	
		
		
		
	}
	
	//Mostra le voci attive nel menu
	IEnumerator tastoPremuto() {
		
		// Only the first active submenu, checked in task, level, bonus order, gets its highlight.
		// After 0.35 seconds all three highlights are hidden again.
		if(menuTask.activeInHierarchy) { 
			
			stageOn.SetActive(true);
			
		}else if(menuLevel.activeInHierarchy) {
			
			levelOn.SetActive(true);
			
		}else if(menuBonus.activeInHierarchy) {
			
			bonusOn.SetActive(true);
			
		}
		
		yield return new WaitForSeconds(0.35F);
		
		stageOn.SetActive(false);
		levelOn.SetActive(false);
		bonusOn.SetActive(false);
		
	}
	
	
	
	
	void buttonLevel() {
		
		
		menuAdvice.SetActive(false);
		menuBonus.SetActive(false);
		menuLevel.SetActive(true);
		menuTask.SetActive(false);
		
		
		
		// The submenu is activated before the coroutine starts, so tastoPremuto sees which one to
		// highlight.
		StartCoroutine("tastoPremuto");
		
		
	}
	
	void buttonStage() {
		
		menuAdvice.SetActive(false);
		menuBonus.SetActive(false);
		menuLevel.SetActive(false);
		
		// Labels are refreshed from PlayerPrefs before the task menu becomes visible.
		setStageLevel();
		
		menuTask.SetActive(true);
		
		StartCoroutine("tastoPremuto");

		
	}
	
	void buttonBonus() {
		
		menuAdvice.SetActive(false);
		
		setBonusLevel();
		
		menuBonus.SetActive(true);
		
		menuLevel.SetActive(false);
		
		menuTask.SetActive(false);
		
		StartCoroutine("tastoPremuto");
		
	}
	
	void HeroMode() {
		
		
		menuAdvice.SetActive(true);
		
		
		
	}
	
	void ArcadeMode() {
		
		
		menuAdvice.SetActive(true);
		
		
		
	}
	
	void EntryMode() {
		
		menuAdvice.SetActive(false);

	
	}
	
	
	void buttonPlay() {
		
		
		// Any levelRecord other than 1 makes this button do nothing.
		if(PlayerPrefs.GetInt("levelRecord")==1) {
		
			Application.LoadLevel("caricamentoLevel");			
			
		} 
		
	
	}
	
	void buttonQuit() {
		
		Chartboost.CBBinding.showInterstitial ("default");
		Application.LoadLevel("quit");	
		
	}
	
	void buttonReset() {
		
		
		
		// Resets progress to stage 1 and clears records, bonuses and counters; levelRecord is left
		// as it is.
		PlayerPrefs.SetInt("level1Stage",1);
		
		
		PlayerPrefs.SetInt("level1Stage1Rec",0);
		PlayerPrefs.SetInt("level1Stage2Rec",0);
		PlayerPrefs.SetInt("level1Stage3Rec",0);
		PlayerPrefs.SetInt("level1Stage4Rec",0);
		PlayerPrefs.SetInt("level1Stage5Rec",0);
		
		PlayerPrefs.SetInt("gamesBonus1",0);
		PlayerPrefs.SetInt("gamesBonus2",0);
		
		PlayerPrefs.SetInt("CheckRateDone",0);
		PlayerPrefs.SetInt("Bonus1",0);
		PlayerPrefs.SetInt("Bonus2",0);
		
		PlayerPrefs.SetInt("NumeroPartite",0);
		PlayerPrefs.SetInt("tempPartiteChart",3);
			
	}
	
	
	void setStageLevel() {
		
		// Exactly one stage label is shown for values 1 to 5. Any other value leaves the labels
		// and RecordStage unchanged.
		if(PlayerPrefs.GetInt("level1Stage")==1) {
			
			
			stage1Lab.SetActive(true);
			stage2Lab.SetActive(false);
			stage3Lab.SetActive(false);
			stage4Lab.SetActive(false);
			stage5Lab.SetActive(false);			
			RecordStage.text=":   St.1";
		}
		if(PlayerPrefs.GetInt("level1Stage")==2) {
			
			
			stage1Lab.SetActive(false);
			stage2Lab.SetActive(true);
			stage3Lab.SetActive(false);
			stage4Lab.SetActive(false);
			stage5Lab.SetActive(false);
			RecordStage.text=":   St.2";
			
		} if(PlayerPrefs.GetInt("level1Stage")==3) {
			
			
			stage1Lab.SetActive(false);
			stage2Lab.SetActive(false);
			stage3Lab.SetActive(true);
			stage4Lab.SetActive(false);
			stage5Lab.SetActive(false);
			RecordStage.text=":   St.3";
			
		} if(PlayerPrefs.GetInt("level1Stage")==4) {
			
			stage1Lab.SetActive(false);
			stage2Lab.SetActive(false);
			stage3Lab.SetActive(false);
			stage4Lab.SetActive(true);
			stage5Lab.SetActive(false);
			RecordStage.text=":   St.4";
			
		} if(PlayerPrefs.GetInt("level1Stage")==5) {
			
			stage1Lab.SetActive(false);
			stage2Lab.SetActive(false);
			stage3Lab.SetActive(false);
			stage4Lab.SetActive(false);
			stage5Lab.SetActive(true);			
			RecordStage.text=":   St.5";
		}
		
	}
	
	
	/// <summary>
	/// The checks run in sequence, and a later match overrides an earlier one. For example,
	/// CheckRateDone 0, Bonus1 1 and Bonus2 0 end with bonusL2 shown. If no check matches, the
	/// current objects stay as they are.
	/// </summary>
	void setBonusLevel() {
		
		//blocco bonus 1
		if(PlayerPrefs.GetInt("CheckRateDone")==0) {
			
			
			
			bonusRate.SetActive(true);
			bonusL1.SetActive(false);
			bonusL2.SetActive(false);
			bonusLevel2.SetActive(false);			
			
		} 
			
		//blocco bonus 2	
		if(PlayerPrefs.GetInt("Bonus1")==0 && PlayerPrefs.GetInt("CheckRateDone")==1) {
		
		
			bonusRate.SetActive(false);
			bonusL1.SetActive(true);
			bonusL2.SetActive(false);
			bonusLevel2.SetActive(false);
		
		} 
		
		
		if(PlayerPrefs.GetInt("Bonus1")==1 && PlayerPrefs.GetInt("Bonus2")==0) {
		
		
			bonusRate.SetActive(false);
			bonusL1.SetActive(false);
			bonusL2.SetActive(true);
			bonusLevel2.SetActive(false);
		
		} 
		
		if(PlayerPrefs.GetInt("Bonus1")==1 && PlayerPrefs.GetInt("Bonus2")==1) {
		
		
			bonusRate.SetActive(false);
			bonusL1.SetActive(false);
			bonusL2.SetActive(false);
			bonusLevel2.SetActive(true);
		
		}
		
	}
	
	
	void fadeMov() {
		
		Color c = fadeMat.color;
		Debug.Log(c.a);
        // Half the elapsed time drives PingPong, so alpha rises from 0 to 1 over two seconds and
        // falls over the next two.
        c.a = Mathf.PingPong (Time.time/2, 1);
        fadeMat.color = c;
		
		
		
	}
}
