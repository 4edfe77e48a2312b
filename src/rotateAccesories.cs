using UnityEngine;

public class rotateAccesories : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Spins to y 720 on a loop; speed takes precedence over time.
        iTween.RotateTo(this.gameObject, iTween.Hash("y", 720f, "time", 10f, "speed", 9f, "delay", 0f, "looptype", iTween.LoopType.loop));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
