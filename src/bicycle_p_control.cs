using UnityEngine;

public class bicycle_p_control : MonoBehaviour {
	public LoopRotate_X thisC;
	public GameObject pedal;
	float thisSpeed;
	int counter = 1000;
	// Use this for initialization
	void Start () {
		pedal.AddComponent <LoopRotate_X> ();

	}
	
	// Update is called once per frame
	void Update () {
		counter++;
		if (this.GetComponent<BikeControl>()) {

			// The pedal copies the bike's speed every frame, so it stops when the bike stops.
			pedal.GetComponent<LoopRotate_X>().speed = GetComponent<BikeControl>().speed;
		}

	}
}
