using UnityEngine;

public class ManagerExitGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		// Quits 1.5 seconds after this scene starts; Application.Quit has no effect in the editor.
		Invoke("buttonQuit",1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void buttonQuit() {
		
		
		Application.Quit();
		
	}
	
	
}
