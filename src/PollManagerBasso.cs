using UnityEngine;

public class PollManagerBasso : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivateIT(){
		
		// Position is reset before enabling so BassoMan always plays from the same start point.
		transform.position = new Vector3(-3.5f,4,0);
		gameObject.SetActive(true);
		animation.Play("BassoMan");
		
	}	
	public void DeactivateIT(){
		
		gameObject.SetActive(false);
		
	}
	
	
}
