/*
 * Runs the level flow for a truck-and-cart driving game, keyed by the PlayerPrefs value
 * "levelConditions". Entering a trigger named "intermediate" freezes the truck, places props for
 * that level and starts a screen fade. After a delay it hands control to the cart, plays a
 * cut-scene through startAnim, or finishes the level through levelComplete. Hitting an object
 * tagged "gameover" or "TrafficCar" ends the run with a game-over panel. The flags collided,
 * game_over, paus and level_completed gate both handlers; int_count tracks the stage in
 * multi-stage levels; and Update runs timed sequences whenever an isAnim flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CollisionScript : MonoBehaviour {
	/// <summary>
	/// Seconds counted by the three Update sequences. A value of exactly zero marks a sequence's
	/// first frame, so that frame's one-time setup runs once per sequence.
	/// </summary>
	public float t;
	public float t2;
	public float t3;
	public GameObject map;
	public bool isAnimStarted;
	public bool isAnim2started;
	public bool isAnim3started;
	public bool lvl7Once;
	public bool firstt;
	public bool level_c; 
	public bool first;
	public bool second;
	public bool third;
	/// <summary>
	/// Read by both physics handlers to ignore contacts while it is true; nothing in this class
	/// sets it.
	/// </summary>
	public bool paus;
	public bool game_over;
	public bool five;
	public bool collided;
	public bool intermediate_collided;
	public bool level_completed;
	/// <summary>
	/// Set false when the cart takes control and true when the truck gets it back; nothing in this
	/// class reads it.
	/// </summary>
	public bool krnaHai = true;
	/// <summary>
	/// Spot the truck is moved to while the cart is being driven.
	/// </summary>
	Vector3 side = new Vector3 (759f, 200f, 713.9f);
	public GameObject car;
	public GameObject instant_car;
	public GameObject parkingPoint;
	public GameObject point;
	public GameObject dummyTruck;
	public GameObject cart;
	public GameObject cartCamera;
	public GameObject playerIcon;
	public GameObject destIcon;
	/// <summary>
	/// Stage counter for multi-stage levels. It is raised by wait, by changeControllesToTruck on
	/// level 7 and at the end of the isAnim2 sequence. changeControllesToCart resets it to 0 on
	/// level 4 and on the second stage of level 8.
	/// </summary>
	public int int_count;
	public GameObject fadeImg;
	public bool pickAnim;
	public bool climbed;
	/// <summary>
	/// Alpha accumulators for fadeOut (rising from 0) and fadeIn (falling from 1). They are kept
	/// between coroutine restarts and put back to 0 and 1 only when a fade-in ends.
	/// </summary>
	public float tranparancy;
	public float tranparancy1 = 1f;
	public GameObject p_anim;
	public GameObject m_camera;

	/// <summary>
	/// Time.timeScale and AudioListener.pause are global settings that outlast a scene reload, so
	/// they are restored here after stuck has frozen them.
	/// </summary>
	void Start () {

		t = 0;
		t2 = 0;
		t3 = 0;

		dummyTruck.SetActive (false);
		cartCamera.SetActive (false);
		p_anim.SetActive (false);

		isAnimStarted = false;
		isAnim2started = false;
		isAnim3started = false;
		collided = false;
		intermediate_collided = false;
		int_count = 0;
		climbed = false;
		game_over = false;
		pickAnim = false;
		krnaHai = true;
		Time.timeScale = 1f;
		AudioListener.pause = false;

	
	}

	/// <summary>
	/// Each block below is a separate if, so several can be tested on one entry. The flags that one
	/// block sets, such as collided, change what later blocks see. The level is re-read on every
	/// entry rather than cached.
	/// </summary>
	void OnTriggerEnter(Collider other){

		int level = PlayerPrefs.GetInt ("levelConditions");
		Debug.Log ("level playing is "+ level);

		if (other.transform.name == "intermediate") {
			if (level == 1 || level == 5) {

				if (!collided && !game_over && !paus) {
					print ("level 1 collision occured");


					// Making the truck kinematic stops physics from moving it while the fade plays
					// and the props are placed.
					car.GetComponent<Rigidbody> ().isKinematic = true;

					parkingPoint.transform.localPosition = new Vector3 (0f, 0f, 0f);
					parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);

					dummyTruck.SetActive (true);
					dummyTruck.transform.position = new Vector3 (185.7f, 1.79f, 713.7f);
					dummyTruck.transform.rotation = Quaternion.Euler (0f, 90f, 0f);

					cart.transform.position = new Vector3 (97.78f, 0.07f, 750.13f);
					cart.transform.rotation = Quaternion.Euler (0f, 90f, 0f);

					point.SetActive (true);

					start_fading ();

					// The 1.5 s delay is set against the fade timing. With the alpha starting at
					// 0, fadeOut needs about ten 0.07 s steps (about 0.7 s) plus a 0.3 s hold, so
					// the swap happens shortly after the fade-in begins.
					Invoke("changeControllesToCart",1.5f);
				}
			}
		}

		if (other.transform.name == "intermediate") {
			// Level 8 reuses this cart stage when int_count is 0 and the level 4 stage when it is
			// 1. int_count is read here, at entry, before changeControllesToCart resets it.
			if (level == 2 || (level == 8 && int_count == 0)) {
				if (!collided && !game_over && !paus) {
					print ("level 2 collision occured");

					point.SetActive (true);
					car.GetComponent<Rigidbody> ().isKinematic = true;
					// On level 8 the next target is placed elsewhere, so the truck has a second
					// leg to drive after the cart.
					if (level == 8) {
						parkingPoint.transform.localPosition = new Vector3 (583f, 1.3f, 488f);
						parkingPoint.transform.rotation = Quaternion.Euler (0, 180, 0);
					} else {
						parkingPoint.transform.localPosition = new Vector3 (0f, 0f, 0f);
						parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);
					}


					dummyTruck.SetActive (true);
					dummyTruck.transform.position = new Vector3 (401.23f, 1.79f, 524.14f);
					dummyTruck.transform.rotation = Quaternion.Euler (0f, 180f, 0f);

					cart.transform.position = new Vector3 (400.31f, 1.6f, 525.797f);
					cart.transform.rotation = Quaternion.Euler (0f, 180f, 0f);

					start_fading ();
					Invoke("changeControllesToCart",1.5f);
				}
			} 
		}

		// Level 3 ends on this entry: collided and level_completed block later triggers and
		// crashes. startAnim, called 2 s later, schedules levelComplete another 5 s after that.
		if (other.transform.name == "intermediate" && level == 3 && !collided && !game_over && !paus) {
			car.GetComponent<Rigidbody> ().isKinematic = true;

			parkingPoint.SetActive (false);
			parkingPoint.transform.localPosition = new Vector3 (0f, 0f, 0f);
			parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);


			level_completed = true;
			collided = true;

			start_fading ();
			Invoke("startAnim",2f);
		}


		if (other.transform.name == "intermediate") {
			if (level == 4 || (level == 8 && int_count == 1)) {
				if (!collided && !game_over && !paus) {
					point.SetActive (true);
					car.GetComponent<Rigidbody> ().isKinematic = true;

					parkingPoint.transform.localPosition = new Vector3 (0f, 0f, 0f);
					parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);

					dummyTruck.SetActive (true);
					dummyTruck.transform.position = new Vector3 (584f, 1.79f, 498f);
					dummyTruck.transform.rotation = Quaternion.Euler (0f, 180f, 0f);

					cart.transform.position = new Vector3 (583.15f, 1.6f, 497.073f);
					cart.transform.rotation = Quaternion.Euler (0f, 180f, 0f);

					start_fading ();

					Invoke("changeControllesToCart",1.5f);

				}

			}
		}

		// Level 100 skips any cart or cut-scene and shows the completion panel 2 s after the fade
		// starts.
		if (other.transform.name == "intermediate" && level == 100 && !collided && !game_over && !paus) {
			car.GetComponent<Rigidbody> ().isKinematic = true;

			parkingPoint.transform.localPosition = new Vector3 (0f, 0f, 0f);
			parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);

			level_completed = true;
			collided = true;

			start_fading ();

			Invoke("levelComplete",2f);
		}



		if (other.transform.name == "intermediate") {
			if (level == 6 && !collided && !game_over && !paus) {
				print ("level 6 collision occured");

				point.SetActive (true);
				car.GetComponent<Rigidbody> ().isKinematic = true;

				parkingPoint.transform.localPosition = new Vector3 (0, 0, 0);
				parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);

				dummyTruck.SetActive (true);
				dummyTruck.transform.position = new Vector3 (460f, 1.79f, 510f);
				dummyTruck.transform.rotation = Quaternion.Euler (0f, 90f, 0f);

				cart.transform.position = new Vector3 (458.21f, 1.6f, 509.13f);
				cart.transform.rotation = Quaternion.Euler (0f, 90f, 0f);

				start_fading ();

				Invoke("changeControllesToCart",1.5f);

			}
		}

		if (other.transform.name == "intermediate" && level == 7 && !collided && !game_over && !paus) {
			print ("level 7 collision occured");
			// First stage of level 7: the parking point is hidden and moved, and collided stays
			// false so this trigger can fire again. startAnim then calls changeControllesToTruck,
			// which raises int_count to 1.
			if (int_count == 0) {




				car.GetComponent<Rigidbody> ().isKinematic = true;
				parkingPoint.SetActive (false);
				parkingPoint.transform.localPosition = new Vector3 (169f, 1.3f, 691f);
				parkingPoint.transform.rotation = Quaternion.Euler (0, 72, 0);

				start_fading ();
				Invoke("startAnim",2f);
			}

			else if (int_count == 1) {


				car.GetComponent<Rigidbody> ().isKinematic = true;
				level_completed = true;
				collided = true;
				levelComplete ();

			}
		}

		if (other.transform.name == "intermediate" && level == 100 && !collided && !game_over && !paus) {

			print ("level 8 collision occured");
			if (int_count == 1) {


				car.GetComponent<Rigidbody> ().isKinematic = true;

				parkingPoint.SetActive (false);
				parkingPoint.transform.localPosition = new Vector3 (0, 0, 0);
				parkingPoint.transform.rotation = Quaternion.Euler (0, 0, 0);

				level_completed = true;
				collided = true;

				start_fading();
				Invoke("startAnim",2f);
			} 
			if (int_count == 0) {


				car.GetComponent<Rigidbody> ().isKinematic = true;

				parkingPoint.SetActive (false);
				parkingPoint.transform.localPosition = new Vector3 (265f, 1.3f, 73f);
				parkingPoint.transform.rotation = Quaternion.Euler (0, 90, 0);

				start_fading();
				Invoke("startAnim",2f);
			} 
		}

	}

	/// <summary>
	/// Moves the player from the truck to the cart by switching the follow camera target, the map
	/// target, the active camera and the minimap icons. The truck is parked at side.
	/// </summary>
	public void changeControllesToCart(){
		krnaHai = false;
		AudioListener.pause = true;
		// Deactivating and then reactivating the map runs its OnDisable and OnEnable before the
		// new target is set.
		map.SetActive (false);
		map.SetActive (true);

		car.transform.position = side;
		m_camera.GetComponent<RCCCarCamera>().playerCar = cart.transform;
		map.GetComponent<KGFMapSystem> ().SetTarget (cart);
		m_camera.SetActive (false);
		cartCamera.SetActive (true);
		cart.GetComponent<Rigidbody> ().isKinematic = false;

		playerIcon.transform.parent = cart.transform;
		playerIcon.transform.localPosition = Vector3.zero;
		playerIcon.transform.localRotation = Quaternion.Euler(0f,0f,0f);

		destIcon.transform.parent = point.transform;
		destIcon.transform.localPosition = Vector3.zero;
		destIcon.transform.localRotation = Quaternion.Euler(0f,0f,0f);

		// Levels 2 and 6, and level 8 stage 0, show three decorative carts at the load point.
		// Level 4 and level 8 stage 1 show only dCart2 and reset int_count. For example, level 8
		// entered with int_count 1 leaves it at 0.
		if (PlayerPrefs.GetInt("levelConditions")==2 || (PlayerPrefs.GetInt("levelConditions")==8 && int_count==0) || PlayerPrefs.GetInt("levelConditions")==6) {
			point.GetComponent<loadUnload>().dCart.SetActive(true);
			point.GetComponent<loadUnload>().dCart2.SetActive(true);
			point.GetComponent<loadUnload>().dCart4.SetActive(true);
		}else if (PlayerPrefs.GetInt("levelConditions") == 4 || (PlayerPrefs.GetInt("levelConditions")==8 && int_count==1)){
			point.GetComponent<loadUnload>().dCart.SetActive(false);
			point.GetComponent<loadUnload>().dCart2.SetActive(true);
			int_count = 0;
		}
	}

	/// <summary>
	/// Restores the truck after a stage: the parking point comes back, physics resumes and the
	/// stage counter advances.
	/// </summary>
	public void wait(){
		parkingPoint.SetActive (true);
		car.GetComponent<Rigidbody>().isKinematic = false;
		int_count++;
	}

	/// <summary>
	/// Plays the cut-scene and returns control to the truck 2 s later, whatever the level.
	/// </summary>
	public void letStart(){
		startAnim ();
		Invoke ("changeControllesToTruck", 2f);
	}

	/// <summary>
	/// Reverse of changeControllesToCart. The follow camera, the map and the icons point back at
	/// the truck, and the HUD and audio return. The timer and pause button slide back to local
	/// positions over 0.1 s.
	/// </summary>
	public void changeControllesToTruck(){

		krnaHai = true;
		map.SetActive (true);

		m_camera.GetComponent<RCCCarCamera>().playerCar = car.transform;
		map.GetComponent<KGFMapSystem> ().SetTarget (car);

		playerIcon.transform.parent = car.transform;
		playerIcon.transform.localPosition = Vector3.zero;
		playerIcon.transform.localRotation = Quaternion.Euler(0f,0f,0f);

		destIcon.transform.parent = parkingPoint.transform;
		destIcon.transform.localPosition = Vector3.zero;
		destIcon.transform.localRotation = Quaternion.Euler(0f,0f,0f);

		showCanvas ();

		AudioListener.pause = false;


		m_camera.SetActive (true);
		iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash ("x", 2.9f, "y", 2.5f, "z", 1.23f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.easeInQuint));
		iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash ("x", 3.8f, "y", 2.54f, "time", 0.1f, "islocal", true, "delay", 0.0f, "easetype", iTween.EaseType.easeInQuint));

		parkingPoint.SetActive (true);
		p_anim.SetActive (false);
		cartCamera.SetActive (false);
		car.GetComponent<Rigidbody>().isKinematic = false;
		// On level 7 this moves to the second stage, so the next "intermediate" entry completes
		// the level.
		if (PlayerPrefs.GetInt ("levelConditions") == 7) {
			int_count++;
		}
	}

	/// <summary>
	/// Hides the HUD, pauses audio and turns off the main camera so p_anim can play. The timer and
	/// pause button jump to world y 4 because their time is 0. Only levels 7 and 3 schedule a
	/// follow-up here; on other levels the caller must restore control.
	/// </summary>
	public void startAnim(){
		map.SetActive (false);
		hideCanvas ();

		AudioListener.pause = true;
		m_camera.SetActive(false);

		iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash("y", 4f, "time", 0f,"delay",0f, "easetype", iTween.EaseType.easeInQuint));
		iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash("y", 4f, "time", 0f,"delay",0f, "easetype", iTween.EaseType.easeInQuint));
		if (PlayerPrefs.GetInt ("levelConditions") == 7) {
			p_anim.SetActive (true);
			Invoke ("changeControllesToTruck",5f);
		}else if (PlayerPrefs.GetInt("levelConditions")==3 ) {
			p_anim.SetActive (true);
			Invoke ("levelComplete", 5f);
		}

	}

	/// <summary>
	/// Makes the drive buttons transparent instead of deactivating them, because GameObject.Find
	/// only finds active objects and showCanvas has to find them again.
	/// </summary>
	public void hideCanvas(){
		GameObject.Find("Gas").GetComponent<Image>().color = new Color (1f, 1f, 1f, 0f);
		GameObject.Find("Brake").GetComponent<Image>().color = new Color (1f, 1f, 1f, 0f);
		GameObject.Find("Right").GetComponent<Image>().color = new Color (1f, 1f, 1f, 0f);
		GameObject.Find("Left").GetComponent<Image>().color = new Color (1f, 1f, 1f, 0f);
	}
	public void showCanvas(){
		GameObject.Find("Gas").GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
		GameObject.Find("Brake").GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
		GameObject.Find("Right").GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
		GameObject.Find("Left").GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Shows game_complete_screen on level 8 and level_complete_screen otherwise. When that slide
	/// ends, iTween calls chartAdd by name.
	/// </summary>
	public void levelComplete(){
		map.SetActive (false);
		hideCanvas ();

		AudioListener.pause = true;

		iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash("y", 4f, "time", 0f,"delay",0f, "easetype", iTween.EaseType.easeInQuint));
		iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash("y", 4f, "time", 0f,"delay",0f, "easetype", iTween.EaseType.easeInQuint));
		if(PlayerPrefs.GetInt ("levelConditions") == 8){
			iTween.MoveTo (GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
		}else{
			iTween.MoveTo (GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
		}
	
		// Unlocks the next level only when the level just played is the highest unlocked one and
		// below 8. With Level 3 and levelConditions 3 it becomes 4; replaying level 2 with Level 4
		// leaves it unchanged.
		int i = PlayerPrefs.GetInt ("Level");
		if (i == PlayerPrefs.GetInt("levelConditions") && i < 8) {
			i++;
			PlayerPrefs.SetInt ("Level", i);
			print ("level updated to " + PlayerPrefs.GetInt ("Level"));
		}
	}

	/// <summary>
	/// Shows an ad, then freezes the game 0.1 s later. Invoke uses scaled time, so the delay runs
	/// before timeScale drops to 0.
	/// </summary>
	private void unityAdd(){
		TsAdsManager.ShowUnityAd ();
		Invoke ("stuck", 0.1f);
	}
	private void chartAdd(){
		TsAdsManager.ShowChartboost ();
		Invoke ("stuck", 0.1f);
	}

	/// <summary>
	/// A timeScale of 0 also halts scaled timers, Invoke calls and WaitForSeconds in this class,
	/// until Start sets it back to 1.
	/// </summary>
	private void stuck(){
		print ("IN Stuck");
		Time.timeScale = 0f;
		AudioListener.pause = true;
	}

	/// <summary>
	/// Three independent timed sequences, each started by setting its isAnim flag and finished by
	/// clearing it and zeroing its timer.
	/// </summary>
	void Update () {
		
		if (isAnimStarted==true) {
			if(t == 0)
			{
				Debug.Log("hiding canvas");
				hideCanvas();
			}
			t = t + Time.deltaTime;

			// Level 2, 4 and 7 end after 4 s. The if/else-if below gives level 5 10 s and levels
			// 1, 3 and 8 5 s; only those last three restore the map, camera and audio before
			// levelComplete.
			if (PlayerPrefs.GetInt ("levelConditions") == 2 || PlayerPrefs.GetInt ("levelConditions") == 4 || PlayerPrefs.GetInt ("levelConditions") == 7) {
				if (t > 4f) {
					map.SetActive (true);
					m_camera.SetActive (true);
					AudioListener.pause = false;
					t = 0;
					isAnimStarted = false;
					climbed = false;
					levelComplete ();
				}
			}

			if (PlayerPrefs.GetInt ("levelConditions") == 5) {
				if (t > 10f) {
					t = 0;
					isAnimStarted = false;
					climbed = false;
					levelComplete ();
				}
			} else if (PlayerPrefs.GetInt ("levelConditions") == 1 || PlayerPrefs.GetInt ("levelConditions") == 3 || PlayerPrefs.GetInt ("levelConditions") == 8) {

				if (t > 5f) {

					map.SetActive (true);
					m_camera.SetActive (true);
					AudioListener.pause = false;
					t = 0;
					isAnimStarted = false;
					climbed = false;
					levelComplete();
				}
			} 
		}

		if (isAnim2started==true) {


			// After the 5 s run the truck and HUD are restored and int_count advances. The pause
			// button is moved back to local y 1.81.
			if(t2 == 0)
			{
				Debug.Log("hiding canvas");
				hideCanvas();
			}
			t2 = t2 + Time.deltaTime;
			if (t2 > 5f) {
				p_anim.SetActive (false);
				map.SetActive (true);
				m_camera.SetActive (true);
				AudioListener.pause = false;
				t2 = 0;
				isAnim2started = false;
				climbed = false;
				five = false;
				int_count++;
				Debug.Log ("showing canvas");
				showCanvas ();
				iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash( "y", 1.81f, "time", 0f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.easeInQuint));
				car.GetComponent<Rigidbody>().isKinematic = false;
			}


		}

		if (isAnim3started == true) {
			// On the first frame the other prison objects are turned off and "Prison" is placed,
			// then slid along local z over 3 s. This must run while "Prison" is still active, or
			// Find cannot return it.
			if(t3 == 0)
			{
				Debug.Log("hiding canvas");
				hideCanvas();
				Debug.Log("moving character");
				GameObject.Find("Prison3").SetActive(false);
				GameObject.Find("Prison4").SetActive(false);
				GameObject.Find("Prison2").SetActive(false);
				GameObject.Find ("Prison").transform.localPosition = new Vector3 (341.03f, -11.54f, -154.83f);
				GameObject.Find ("Prison").transform.rotation = Quaternion.Euler (0f, -180f, 0f);
				iTween.MoveTo (GameObject.Find ("Prison"), iTween.Hash( "z", -160.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.easeInQuint));
			}

			t3 = t3 + Time.deltaTime;
			// climbed makes this run once. After "Prison" is deactivated, GameObject.Find returns
			// null for it, so a second pass would fail.
			if (t3 > 2.0f && !climbed) {
				GameObject.Find ("Prison").SetActive (false);
				climbed = true;
				Debug.Log ("hide prisoner");
			}
			if (t3 > 4f) {
				m_camera.SetActive (true);
				t3 = 0;
				isAnim3started = false;
				climbed = false;
				int i = PlayerPrefs.GetInt ("levelConditions");
				// Only level 5 shows the completion panel from this sequence; it does not call
				// levelComplete, so Level is not advanced here.
				if (i == 5) {
					iTween.MoveTo (GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
				}
			}


		}



	}

	/// <summary>
	/// Crashes count only before the level is completed and while not paused. Setting game_over
	/// also blocks later trigger handling, and once the panel slides in, unityAdd runs and freezes
	/// the game.
	/// </summary>
	void OnCollisionEnter(Collision c){

		if (!level_completed && !paus) {
			if (c.gameObject.tag == "gameover" || c.gameObject.tag == "TrafficCar") {

				Debug.Log("gameover");
				game_over = true;
				map.SetActive (false);
				iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash("y", 4f, "time", 0f,"delay",0f, "easetype", iTween.EaseType.easeInQuint));
				iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash("y", 4f, "time", 0f,"delay",0f, "easetype", iTween.EaseType.easeInQuint));
				Debug.Log("hiding canvas");
				hideCanvas();
				iTween.MoveTo (GameObject.Find ("game_over_screen_1"), iTween.Hash ("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "unityAdd", "oncompletetarget", gameObject));
				car.GetComponent<Rigidbody>().isKinematic=true;



			}
		}

	}
		
	/// <summary>
	/// The fade chain below always ends in fadeIn.
	/// </summary>
	public void start_fading(){
		StartCoroutine (fadeOut ());
	}

	/// <summary>
	/// Each pass waits 0.07 s, raises the alpha by 0.1 and starts a fresh coroutine until the alpha
	/// reaches 1. Then it holds 0.3 s and starts fadeIn. From 0 this takes about ten steps.
	/// </summary>
	public IEnumerator fadeOut(){
		fadeImg.SetActive (true);

		yield return new WaitForSeconds (0.07f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy = tranparancy + 0.1f;
		colr.a = tranparancy;
		fadeImg.GetComponent<Image> ().color = colr;

		if (fadeImg.GetComponent<Image> ().color.a < 1f) {
			StartCoroutine (fadeOut ());
		} else {

			yield return new WaitForSeconds (0.3f);
			StartCoroutine (fadeIn ());
		}

	}
	/// <summary>
	/// Lowers the alpha by 0.1 every 0.15 s until it is no longer above 0. Then it tells
	/// GameManager the fade is done, resets both accumulators so the next fade starts clean, clears
	/// the alpha and hides the image.
	/// </summary>
	IEnumerator fadeIn(){

		yield return new WaitForSeconds (0.15f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy1 = tranparancy1 - 0.1f;
		colr.a = tranparancy1;
		fadeImg.GetComponent<Image> ().color = colr;

		if (fadeImg.GetComponent<Image> ().color.a > 0f) {
			StartCoroutine (fadeIn ());
		} else {
			GameManager.Instance.FadeProcess = true;
			tranparancy = 0f;
			tranparancy1 = 1f;
			fadeImg.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
			fadeImg.SetActive (false);
		}

	}

}
