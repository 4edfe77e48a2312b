/*
 * Runs the level countdown and ends the game when it reaches zero, and also handles pausing and
 * the fork arm. Each frame, Update reads the car's completed and game-over flags and the started
 * flag from the play component on the "timer" object, then shows the game-over screen once when
 * time runs out, lowers count and writes it as mm:ss. When the game-over screen is in place, an ad
 * is shown and time and audio are frozen. pause_game hides the play UI and freezes time a second
 * later, and play's resume_game undoes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkArtsStudios.ScreenshotCreator.Example;



public class tk2dcam : MonoBehaviour
{
    public tk2dTextMesh timer;

    public GameObject player;
    public GameObject car;
    public GameObject map;

    public GameObject arm;

    public GameObject m_camera;

    /// <summary>
    /// Once true it stays true, so the game-over sequence runs only once.
    /// </summary>
    private bool gameover;
    /// <summary>
    /// Tracks which end of its move the arm was last sent to.
    /// </summary>
    private bool forkArmUp;

    /// <summary>
    /// Seconds left; start_level in play sets it per level.
    /// </summary>
    public float count = 200.0f;

    void Start()
    {
        timer = GameObject.Find("Timer").GetComponent<tk2dTextMesh>();
        gameover = false;
        count = 200.0f;
    }

    /// <summary>
    /// Reads the car's flags and the started flag before testing the timeout, then updates the
    /// countdown text.
    /// </summary>
    void Update()
    {
        bool level_completed = car.GetComponent<CollisionScript>().level_completed;
        bool levelStarted = GameObject.Find("timer").GetComponent<play>().levelStarted;
        // Stays true once the car reports game over, even if that flag is later cleared.
        gameover = gameover || car.GetComponent<CollisionScript>().game_over;
        // Ends the game on timeout only if it has not ended, the level is not completed and the
        // level has started.
        if (count <= 0 && !gameover && !level_completed && levelStarted)
        {
            iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            map.SetActive(false);
            Debug.Log("hiding canvas");
            car.GetComponent<CollisionScript>().hideCanvas();            
            // The game-over screen waits 0.5 s, slides in over 1 s with an elastic ease, then
            // calls unityAdd on this object.
            iTween.MoveTo(GameObject.Find("game_over_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "unityAdd", "oncompletetarget", gameObject));
            player = (m_camera.GetComponent<RCCCarCamera>().playerCar).gameObject;
            // Freezes whatever vehicle the camera follows so it cannot move behind the game-over
            // screen.
            player.GetComponent<Rigidbody>().isKinematic = true;
            gameover = true;
        }
        
        //Timer
        count -= Time.deltaTime;
        // Clamping at 0 keeps the timeout test true on later frames and keeps the text at 00:00
        // instead of negative.
        if (count < 0) count = 0;
        // Example: count 125.7 gives min 2 and sec 5, shown as "02:05".
        float min = Mathf.FloorToInt(count / 60);
        float sec = Mathf.FloorToInt(count % 60);
        timer.text = string.Format("{0:00}:{1:00}", min, sec);

    }

    /// <summary>
    /// Shows an ad after the game-over screen slides in, then freezes the game 0.1 s later.
    /// </summary>
    void unityAdd()
    {
        TsAdsManager.ShowUnityAd();
        Invoke("stuck", 0.1f);
    }

    /// <summary>
    /// Stops scaled time and audio behind the game-over screen.
    /// </summary>
    void stuck()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    /// <summary>
    /// Each call sends the arm to the other end over 2 s: up to local y 28, or down to 13.5. A call
    /// during a move starts the opposite move.
    /// </summary>
    void forkLifterArm()
    {
        if (!forkArmUp)
        {
            iTween.MoveTo(arm, iTween.Hash("y", 28f, "time", 2f, "delay", 0f, "isLocal", true, "easetype", iTween.EaseType.linear));
            forkArmUp = true;
        }
        else
        {
            iTween.MoveTo(arm, iTween.Hash("y", 13.5f, "time", 2f, "delay", 0f, "isLocal", true, "easetype", iTween.EaseType.linear));
            forkArmUp = false;
        }

    }

    /// <summary>
    /// Does nothing once the game is over, so the pause screen never covers the game-over screen.
    /// </summary>
    void pause_game()
    {
        if (!car.GetComponent<CollisionScript>().game_over)
        {
            car.GetComponent<CollisionScript>().paus = true;                    
            Debug.Log("hiding canvas");
            car.GetComponent<CollisionScript>().hideCanvas();
            player = (m_camera.GetComponent<RCCCarCamera>().playerCar).gameObject;
            player.GetComponent<Rigidbody>().isKinematic = true;                    
            // The pause screen starts moving after 0.5 s and takes 0.25 s, so waiting 1 s lets it
            // finish before time freezes and stops scaled tweens.
            StartCoroutine(del());            
            AudioListener.pause = true;
            iTween.MoveTo(GameObject.Find("pause_screen"), iTween.Hash("y", 0f, "time", 0.25f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            map.SetActive(false);
            iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Waits 1 s in scaled time, then sets timeScale to 0; resume_game sets it back to 1.
    /// </summary>
    IEnumerator del()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0;

    }



}
