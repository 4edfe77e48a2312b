using UnityEngine;

public class slow_motion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "JET"){
			// Runs the game at one fifth speed while the jet ski is inside the trigger.
			Time.timeScale = 0.2f;


		}
	}

	void OnTriggerExit(Collider other){
		// Normal time returns after 0.35 scaled seconds, which is longer in real time at 0.2
		// scale.
		if(other.tag == "JET"){
			Invoke ("RESUME_TIME", 0.35f);
		}
	}

	void RESUME_TIME(){
		Time.timeScale = 1;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
