/*
 * Stores jet ski and second-world lock states in PlayerPrefs, where 1 means locked and 0 unlocked;
 * setFIRST writes the starting state, the check methods read it and the unlock methods write 0.
 */
using UnityEngine;

public class prefs1 : MonoBehaviour {

	public const string JETSKI1 = "JETSKI1";
	public const string JETSKI2 = "JETSKI2";
	public const string JETSKI3 = "JETSKI3";
	public const string JETSKI4 = "JETSKI4";
	public const string JETSKI5 = "JETSKI5";
	public const string char1 = "asdJETSKI1";
	public const string char2 = "xcvJETSKI2";
	public const string char3 = "123JETSKI3";
	public const string char4 = "lalaJETSKI4";
	public const string char5 = "zeeJETSKI5";
	public const string WORLD2 = "WORLD22";

	public string[] JETS = new string[5]{JETSKI1,JETSKI2,JETSKI3,JETSKI4,JETSKI5};




	/// <summary>
	/// Only the first jet ski starts unlocked; the other four and the second world start locked.
	/// </summary>
	public void setFIRST(){

		PlayerPrefs.SetInt(JETSKI1, 0);
		PlayerPrefs.SetInt(JETSKI2, 1);
		PlayerPrefs.SetInt(JETSKI3, 1);
		PlayerPrefs.SetInt(JETSKI4, 1);
		PlayerPrefs.SetInt(JETSKI5, 1);


		PlayerPrefs.SetInt (WORLD2, 1);
		

	}

	/// <summary>
	/// Takes a 1-based number, so i = 3 reads JETS[2], "JETSKI3"; a key never written reads 0 and
	/// so counts as unlocked.
	/// </summary>
	public bool check_jetski_locked(int i){

		if (PlayerPrefs.GetInt (JETS [i-1]) == 1)
			return true;
		else
			return false;
	}

	public bool check_world2(){

		if (PlayerPrefs.GetInt (WORLD2) == 1)
			return true;
		else
			return false;
	}


	public void unlock_jetski(int i){

		PlayerPrefs.SetInt (JETS [i-1],0);

	}

	public void unlock_WORLD2(){
	
		PlayerPrefs.SetInt (WORLD2,0);
		
	}






	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
