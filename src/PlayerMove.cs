using UnityEngine;

public class PlayerMove : MonoBehaviour {
	
	
	// Use this for initialization
	void Awake () {
	
		
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void MoveRt() {
		
		Vector3 pos = transform.position;	
		// Steps of 5 with these bounds keep x on the stops 0, 5 and 10; y and z are reset to 0.
		if(transform.position.x < 9) {				
			transform.position = new Vector3(pos.x + 5, 0, 0);
		}
		
	}

	void MoveLt() {
		Vector3 pos = transform.position;	
				
		//bounderies
		if (transform.position.x > 4)
			transform.position = new Vector3(pos.x - 5, 0, 0);
		
	}
	
}
