using UnityEngine;

public class PollManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivateIT(){
		
		// Position is reset before enabling so AltoMan always plays from the same start point.
		transform.position = new Vector3(-2,10,0);
		gameObject.SetActive(true);
		animation.Play("AltoMan");
		
	}	
	public void DeactivateIT(){
		
		gameObject.SetActive(false);
		
	}
	
	
}
