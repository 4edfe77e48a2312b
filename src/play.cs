/*
 * Sets up a level when the play scene opens and handles the pause, resume, replay, menu and
 * next-level actions. Start parks and freezes the car and cart, hides the markers, map and all
 * level obstacles, restores the controls, sets the countdown, and then uses the saved
 * "levelConditions" value to place the car, parking point and target marker and turn on that
 * level's obstacles. assignTarget points the camera, the map and both map icons at the chosen
 * vehicle and parking point. The other methods undo a pause, reset time scale before loading
 * another scene, or switch the on-screen controls between visible and invisible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DarkArtsStudios.ScreenshotCreator.Example;

public class play : MonoBehaviour
{

    public GameObject m_camera;

    public GameObject parkingPoint;
    public GameObject point;
    public GameObject car;
    public GameObject cart;

    public GameObject map;
    public GameObject playerIcon;
    public GameObject destIcon;

    /// <summary>
    /// Filled by resume_game from the camera's current target, which can be a different vehicle
    /// than car.
    /// </summary>
    public GameObject player;

    /// <summary>
    /// Set by start_level and read each frame by the countdown, which only ends the game once this
    /// is true.
    /// </summary>
    public bool levelStarted;

    public GameObject arrow;

    /// <summary>
    /// One obstacle set per level, indexed by level number minus one.
    /// </summary>
    public GameObject[] levels_hurdles = new GameObject[8];



    /// <summary>
    /// The order matters: everything is hidden and frozen first, the controls and countdown are set
    /// up next, and the level-specific placement comes last so it wins over the defaults.
    /// </summary>
    void Start()
    {
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.HideAdmob();

        // Shared parking spot for both car and cart; both stay kinematic until a level branch
        // releases the car, and the cart is left kinematic here.
        Vector3 temp = new Vector3(759, 0.0766f, 713.9f);
        car.transform.position = temp;
        car.GetComponent<Rigidbody>().isKinematic = true;
        cart.transform.position = temp;
        cart.GetComponent<Rigidbody>().isKinematic = true;

        // Camera follow distance 14 and height 6.
        m_camera.GetComponent<RCCCarCamera>().distance = 14.0f;
        m_camera.GetComponent<RCCCarCamera>().height = 6.0f;

        arrow.SetActive(false);

        // Hidden here, but ColorChange turns the map back on a few lines later, so it ends up
        // active.
        map.SetActive(false);

        //Set parking logo and destination logo    
        parkingPoint.SetActive(false);
        // The target marker stays inactive in this method; the branches below only move and rotate
        // it.
        point.SetActive(false);

        //Set all false
        for (int i = 0; i < 8; i++)
        {
            // Assumes all eight slots of levels_hurdles are filled; an empty slot would make this
            // loop throw.
            levels_hurdles[i].SetActive(false);
        }

        // ColorChange makes the four control buttons visible and shows the map; start_level then
        // sets the countdown for the saved level.
        ColorChange();
        start_level();

        int levelCondition = PlayerPrefs.GetInt("levelConditions");
        print("You are playing level No" + levelCondition);
        Debug.Log("Current level is " + levelCondition);

        // Level 1 starts at (215, 1.79, 154) facing 0 degrees, with parking at (169, 1.3, 691) and
        // the marker at the first drop spot.
        if (levelCondition == 1)
        {
            car.transform.position = new Vector3(215, 1.79f, 154);
            car.transform.rotation = Quaternion.Euler(0, 0, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(169, 1.3f, 691);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 72, 0);
            point.transform.localPosition = new Vector3(190.8f, 3, 713);
            point.transform.rotation = Quaternion.Euler(0, 90, 0);
            assignTarget(car);
            levels_hurdles[0].SetActive(true);
        }
        else
        {
            // Every other level turns on its own obstacle set; level 4 uses index 3. This needs
            // levelConditions between 1 and 8, or the index falls outside the array.
            levels_hurdles[levelCondition - 1].SetActive(true);
        }

        // These are separate if statements, but at most one matches a given level, so each level
        // is placed once.
        if (levelCondition == 2)
        {
            car.transform.position = new Vector3(188, 1.79f, 701);
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(400.94f, 1.3f, 512.14f);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
            point.transform.localPosition = new Vector3(449.52f, 1.6f, 535.639f);
            point.transform.rotation = Quaternion.Euler(0, 90, 0);
            assignTarget(car);         
        }
        // Levels 3 and 7 only place the car and parking point; the marker keeps its scene
        // position.
        if (levelCondition == 3)
        {
            car.transform.position = new Vector3(402, 1.79f, 525);
            car.transform.rotation = Quaternion.Euler(0, 180, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(585, 1.3f, 540);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
            assignTarget(car);
        }
        if (levelCondition == 4)
        {
            car.transform.position = new Vector3(326, 1.79f, 573);
            car.transform.rotation = Quaternion.Euler(0, 180, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(583, 1.3f, 488);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
            point.transform.localPosition = new Vector3(575.82f, 1.6f, 461.54f);
            point.transform.rotation = Quaternion.Euler(0, 90, 0);
            assignTarget(car);           
        }

        // Level 5 starts from (584, 1.79, 498) but uses the same parking and marker as level 1,
        // which matches the three-drop route it shares with level 1.
        if (levelCondition == 5)
        {
            car.transform.position = new Vector3(584, 1.79f, 498);
            car.transform.rotation = Quaternion.Euler(0, 0, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(169, 1.3f, 691);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 72, 0);
            point.transform.localPosition = new Vector3(190.8f, 3, 713);
            point.transform.rotation = Quaternion.Euler(0, 90, 0);
            assignTarget(car);
        }

        // Level 6 starts where levels 2 and 8 start, with its own parking point and a marker
        // facing 0 degrees.
        if (levelCondition == 6)
        {
            car.transform.position = new Vector3(188, 1.79f, 701);
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(470.0f, 1.3f, 510.0f);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
            point.transform.localPosition = new Vector3(473.16f, 1.6f, 529.97f);
            point.transform.rotation = Quaternion.Euler(0, 0, 0);
            assignTarget(car);
        }

        if (levelCondition == 7)
        {
            car.transform.position = new Vector3(458, 1.79f, 510);
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(585, 1.3f, 540);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
            assignTarget(car);
        }

        // Level 8 starts exactly like level 2; its second phase is set up on delivery, not here.
        if (levelCondition == 8)
        {
            car.transform.position = new Vector3(188, 1.79f, 701);
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            car.GetComponent<Rigidbody>().isKinematic = false;
            parkingPoint.SetActive(true);
            parkingPoint.transform.localPosition = new Vector3(400.94f, 1.3f, 512.14f);
            parkingPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
            point.transform.localPosition = new Vector3(449.52f, 1.6f, 535.639f);
            point.transform.rotation = Quaternion.Euler(0, 90, 0);
            assignTarget(car);
        }
    }

    /// <summary>
    /// Makes p the vehicle the camera follows and the map tracks, parents the player icon to it,
    /// and parents the destination icon to the parking point, so both icons move with their owners.
    /// </summary>
    public void assignTarget(GameObject p)
    {
        m_camera.GetComponent<RCCCarCamera>().playerCar = p.transform;
        map.GetComponent<KGFMapSystem>().SetTarget(p);
        playerIcon.transform.parent = p.transform;
        playerIcon.transform.localPosition = Vector3.zero;
        playerIcon.transform.localRotation = Quaternion.Euler(0, 0, 0);
        destIcon.transform.parent = parkingPoint.transform;
        destIcon.transform.localPosition = Vector3.zero;
        destIcon.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    /// <summary>
    /// Freezes scaled time and audio.
    /// </summary>
    void stuck()
    {
        print("IN Stuck");
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    /// <summary>
    /// Makes the four control buttons fully transparent; their objects stay active.
    /// </summary>
    public void hideCanvas()
    {
        GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Right").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GameObject.Find("Left").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary>
    /// Forces landscape-left orientation again every frame.
    /// </summary>
    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }


    /// <summary>
    /// Undoes a pause: clears the pause flag, slides the pause screen away, unfreezes the followed
    /// vehicle, and restarts time.
    /// </summary>
    void resume_game()
    {

        car.GetComponent<CollisionScript>().paus = false;

        // Moves the pause screen up to y 10 after 0.5 s over 1 s; ColorChange runs only when that
        // move ends, so the controls reappear after the screen leaves.
        iTween.MoveTo(GameObject.Find("pause_screen"), iTween.Hash("y", 10f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", gameObject));
        // Reads the camera's current target, so the vehicle being driven is the one unfrozen, even
        // after a switch to the truck.
        player = (m_camera.GetComponent<RCCCarCamera>().playerCar).gameObject;
        player.GetComponent<Rigidbody>().isKinematic = false;
        Time.timeScale = 1;
        // Audio is turned back on only when the car's krnaHai flag is set; otherwise it stays
        // paused.
        if (car.GetComponent<CollisionScript>().krnaHai)
        {
            AudioListener.pause = false;
        }
    }


    /// <summary>
    /// Reverse of hideCanvas: makes the four buttons opaque, moves the timer and pause button back
    /// to fixed local positions over 0.1 s, and shows the map.
    /// </summary>
    void ColorChange()
    {
        Debug.Log("color change");
        Debug.Log("showing canvas");
        GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("Right").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        GameObject.Find("Left").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("x", 2.9f, "y", 2.5f, "z", 1.23f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("x", 3.8f, "y", 2.54f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
        map.SetActive(true);
    }

    /// <summary>
    /// timeScale is global and stays set across scene loads, so it is reset to 1 before leaving a
    /// paused or frozen game.
    /// </summary>
    void goto_menu()
    {
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.VisibleAdmob();
        Time.timeScale = 1;
        Application.LoadLevel("menu");
    }

    /// <summary>
    /// Writes back the same level number and reloads the play scene, which runs Start again for
    /// that level.
    /// </summary>
    void replay_game()
    {
        Time.timeScale = 1;
        int levelCondition = PlayerPrefs.GetInt("levelConditions");
        PlayerPrefs.SetInt("levelConditions", levelCondition);
        Application.LoadLevel("playscreen");
    }

    /// <summary>
    /// Starts time and audio, marks the level as started, and sets its countdown in seconds.
    /// Example: level 1 gets 220 s, shown as 03:40; a level outside 1 to 8 leaves count unchanged.
    /// </summary>
    void start_level()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        
        levelStarted = true;
        int levelCondition = PlayerPrefs.GetInt("levelConditions");
        if (levelCondition == 1)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 220f;
        }
        else if (levelCondition == 2)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 100f;
        }
        else if(levelCondition == 3)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 90f;
        }
        else if(levelCondition == 4)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 90f;
        }
        else if(levelCondition == 5)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 145f;
        }
        else if(levelCondition == 6)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 90f;
        }
        else if(levelCondition == 7)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 60f;
        }
        else if (levelCondition == 8)
        {
            GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 150f;

        }
    }

    /// <summary>
    /// Saves the next level number as the one to play, then opens the level selection scene with
    /// time restored.
    /// </summary>
    void next_level()
    {
        int levelCondition = PlayerPrefs.GetInt("levelConditions");
        print("You was playing level" + levelCondition);
        PlayerPrefs.SetInt("levelConditions", (levelCondition + 1));
        Time.timeScale = 1;
        Application.LoadLevel("levelselection");
    }
    /// <summary>
    /// Loads the menu without touching timeScale.
    /// </summary>
    void game_finished()
    {
        Application.LoadLevel("menu");
    }
}
