/*
 * Runs a jet ski stunt: when an object tagged JET enters, a stunt camera turns on, four tiles
 * become passable and the jet ski tilts; Update then watches its height around 30 to move the dome
 * under it and, once it rises back, restore the tiles and turn the camera off.
 */
using UnityEngine;

public class jet_ski_stunt_1 : MonoBehaviour {
	GameObject jetski;
	bool b_coll_on;
	bool b_coll_on2;
	// Use this for initialization
	void Start () {
		jetski = GameObject.Find ("JETSKI");
	}

	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "JET"){
			GameObject.Find("0A").transform.FindChild("CameraX").gameObject.SetActive (true);
			b_coll_on = true;
			Invoke ("ROTX",0.003f);



		}
	}

	void ROTX(){
		// Names Tile1 through Tile4; the loop stops before 5.
		for (int i = 1; i < 5; i++) {
			GameObject.Find ("Tile"+i).GetComponent<BoxCollider>().isTrigger = true;
		}
		iTween.RotateTo(jetski, iTween.Hash("x", 43f,"time", 1.5f,"easeType",iTween.EaseType.linear,"isLocal",true));	}

	void OnTriggerExit(Collider other){
		Invoke ("RESUME_TIME", 0.35f);
	}

	void RESUME_TIME(){
		Time.timeScale = 1;
	}
	// Update is called once per frame
	void Update () {
		if (b_coll_on) {
			if (jetski.transform.position.y < 30) {
				b_coll_on = false;
				// Keeps the dome's own height, copying only the jet ski's x and z.
				GameObject.Find("Dome").transform.position = new Vector3(jetski.transform.position.x,GameObject.Find("Dome").transform.position.y,jetski.transform.position.z);
				b_coll_on2 = true;

			}
		} else if (b_coll_on2) {
			if (jetski.transform.position.y > 30) {
				b_coll_on2 = false;
				for (int i = 1; i < 5; i++) {
					GameObject.Find ("Tile"+i).GetComponent<BoxCollider>().isTrigger = false;
				}
				Invoke ("cam_off", 1);
			}
		}
	}

	void cam_off(){
		GameObject.Find("0A").transform.FindChild("CameraX").gameObject.SetActive (false);
	}
}
