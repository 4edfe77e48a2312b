using UnityEngine;

/// <summary>
/// Turns its object about X at speed degrees a second. bicycle_p_control adds it to the pedal and
/// copies the bike's speed into it.
/// </summary>
public class LoopRotate_X : MonoBehaviour {
	public float speed;

	// Update is called once per frame
	void Update () {
		transform.Rotate (speed * Time.deltaTime, 0, 0);
	}
}
