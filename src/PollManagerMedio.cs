using UnityEngine;

public class PollManagerMedio : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivateIT(){
		
		// Position is reset before enabling so MedioMan always plays from the same start point.
		transform.position = new Vector3(-2.75f,7,0);
		gameObject.SetActive(true);
		animation.Play("MedioMan");
		
	}	
	public void DeactivateIT(){
		
		gameObject.SetActive(false);
		
	}
	
	
}
