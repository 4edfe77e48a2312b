using UnityEngine;

public class pedal_straight : MonoBehaviour {
	int i;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		i++;
		if (i % 5 == 0) {
			// Every fifth frame the pedal is forced back to a fixed Z angle of -178.826.
			gameObject.transform.rotation = Quaternion.Euler (new Vector3(gameObject.transform.rotation.eulerAngles.x,gameObject.transform.rotation.eulerAngles.y,-178.826f));
		}
	}
}
