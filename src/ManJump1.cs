/*
 * Controls one falling figure that must land on a movable trampoline at three fixed columns. Awake
 * places the figure at (-2, 10, 0) and finds the trampoline by name. Each frame, Update compares
 * exact positions. When the figure is at height 1 on column 0, 5 or 10 and the trampoline has the
 * same x, it plays the next jump animation and reports a score. If the trampoline is elsewhere,
 * the figure is deactivated through the pool component that matches its clone name, and the game
 * manager is messaged about the lost life.
 */
using UnityEngine;

public class ManJump1 : MonoBehaviour {

	public GameObject Trampoline;

	void Awake () {
		transform.position = new Vector3(-2,10,0);
		Trampoline= GameObject.Find("Trampoline");
	}
	
	void Start () {
	
	}

	void Update () {
		// These are exact float comparisons, so a landing branch fires only on a frame where the
		// figure sits at exactly these coordinates.
		if (Trampoline.transform.position.x == 0)	{ 	if (transform.position.y==1)  { if (transform.position.x==0) { SecondJump ();	}}}
		if (Trampoline.transform.position.x != 0)  { if (transform.position.y==1)  { if (transform.position.x==0) { 
				// Each figure size has its own pool component. Only the ManAlto clone also asks
				// for the death explosion: scoppioStartMorteA at column 0, B at 5 and C at 10.
				if (gameObject.name=="ManAlto(Clone)") {
					GameObject.Find ("_GameManager").SendMessage("scoppioStartMorteA");
					GetComponent<PollManager>().DeactivateIT ();
				} else if (gameObject.name=="ManMedio(Clone)") {
					GetComponent<PollManagerMedio>().DeactivateIT ();
				} else if (gameObject.name=="ManBasso(Clone)") {
					GetComponent<PollManagerBasso>().DeactivateIT ();
				}
				// The lost life is reported only when the stored levelRecord value is 1. The
				// message names match ManagerLevel1's public viteUpdate and scoppioStartMorte
				// methods.
				if ( PlayerPrefs.GetInt ("levelRecord") == 1 ) {
					GameObject.Find ("_GameManager").SendMessage("viteUpdate");
				}

			}}}

		if (Trampoline.transform.position.x == 5)	{	if (transform.position.y==1) {	 if (transform.position.x==5) { ThirdJump ();	}}}
		if (Trampoline.transform.position.x != 5)  { if (transform.position.y==1)  { if (transform.position.x==5) {
				
				if (gameObject.name=="ManAlto(Clone)") {
					GameObject.Find ("_GameManager").SendMessage("scoppioStartMorteB");
					GetComponent<PollManager>().DeactivateIT ();
				} else if (gameObject.name=="ManMedio(Clone)") {
					GetComponent<PollManagerMedio>().DeactivateIT ();
				} else if (gameObject.name=="ManBasso(Clone)") {
					GetComponent<PollManagerBasso>().DeactivateIT ();
				}
				if ( PlayerPrefs.GetInt ("levelRecord") == 1 ) {
					GameObject.Find ("_GameManager").SendMessage("viteUpdate");
				}

			}}}

		if (Trampoline.transform.position.x == 10)	{	if (transform.position.y==1) {	 if (transform.position.x==10) { LastJump ();	}}}
		if (Trampoline.transform.position.x != 10)  { if (transform.position.y==1)  { if (transform.position.x==10) {
			
				if (gameObject.name=="ManAlto(Clone)") {
					GameObject.Find ("_GameManager").SendMessage("scoppioStartMorteC");
					GetComponent<PollManager>().DeactivateIT ();
				} else if (gameObject.name=="ManMedio(Clone)") {
					GetComponent<PollManagerMedio>().DeactivateIT ();
				} else if (gameObject.name=="ManBasso(Clone)") {
					GetComponent<PollManagerBasso>().DeactivateIT ();
				}
				if ( PlayerPrefs.GetInt ("levelRecord") == 1 ) {
					GameObject.Find ("_GameManager").SendMessage("viteUpdate");
				}
			}}}


		// x 15 lies past the last landing column, so the figure is deactivated there without any
		// life being reported.
		if (transform.position.x == 15 ) {	
			if (gameObject.name=="ManAlto(Clone)") {
				GetComponent<PollManager>().DeactivateIT ();
			} else if (gameObject.name=="ManMedio(Clone)") {
				GetComponent<PollManagerMedio>().DeactivateIT ();
			} else if (gameObject.name=="ManBasso(Clone)") {
				GetComponent<PollManagerBasso>().DeactivateIT ();
			}				
		}
		
	}

	/// <summary>
	/// The same levelRecord gate as the death branches. ManagerLevel1.scoreUpdate adds one point
	/// per message, so each successful landing is worth one point.
	/// </summary>
	private void scoreUpdate () {
		if (PlayerPrefs.GetInt("levelRecord") == 1) {
			GameObject.Find ("_GameManager").SendMessage("scoreUpdate");
		}
	}

	private void SecondJump () {
		animation.Play ("SecondJump");
		scoreUpdate ();
	}

	private void ThirdJump () {
		animation.Play ("ThirdJump");
		scoreUpdate ();
	}

	private void LastJump () {

		animation.Play ("Last");
		scoreUpdate ();
	}
}
