/*
 * Runs the delivery step of each level when a cart-tagged collider enters this trigger. The level
 * comes from the saved "levelConditions" value, and the delivery count lives in int_count on the
 * car's CollisionScript, so that count, the saved level and the firstTime flag together pick which
 * drop happens. Each drop shows a delivered prop, hides a waiting one, freezes and moves the cart,
 * moves the target marker, then unfreezes the cart a second later through wait. The last drop of a
 * level calls levelComplete, which hides the play UI, slides in a result screen, unlocks the next
 * level, and then chartAdd and stuck show an ad and freeze time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class loadUnload : MonoBehaviour
{

    public GameObject m_camera;
    public GameObject map;

    /// <summary>
    /// Owner of the CollisionScript whose int_count is read and bumped by every branch of
    /// OnTriggerEnter, so the delivery count survives between trigger entries.
    /// </summary>
    public GameObject car;
    /// <summary>
    /// The load being carried; each drop makes it kinematic and teleports it to a fixed spot for
    /// that drop.
    /// </summary>
    public GameObject cart;

    public GameObject parkingPoint;
    /// <summary>
    /// Next target marker; each drop moves it to where the following drop is expected.
    /// </summary>
    public GameObject point;
    public GameObject playerIcon;
    public GameObject destIcon;

    //new SetUps

    public GameObject dCart;
    /// <summary>
    /// Delivered props revealed one per drop in levels 1 and 5, with dCart4 also hidden by the
    /// level 2, level 6 and first level 8 drops.
    /// </summary>
    public GameObject dCart2;
    public GameObject dCart3;
    public GameObject dCart4;


    /// <summary>
    /// Delivered props for levels 2, 4 and 6 and both phases of level 8; only m1Cart, m2Cart and
    /// m3Cart are revealed here.
    /// </summary>
    public GameObject m1Cart;
    public GameObject m1Cart2;
    public GameObject m2Cart;
    public GameObject m2Cart2;
    public GameObject m3Cart;
    public GameObject m3Cart2;



    /// <summary>
    /// Waiting props hidden as their load is delivered; fCart2 to fCart4 are hidden in levels 1 and
    /// 5.
    /// </summary>
    public GameObject fCart2;
    public GameObject fCart3;
    public GameObject fCart4;
    public GameObject fCart5;
    public GameObject fCart6;
    public GameObject fCart7;
    public GameObject fCart8;

    /// <summary>
    /// Phase flag for level 8: while false, entries take the level 2 style branch; once set after
    /// the switch to the truck, they take the level 4 style branch.
    /// </summary>
    public bool firstTime;



    /// <summary>
    /// Hides every delivered prop at start so each appears only when its drop happens.
    /// </summary>
    void Start()
    {
        //for level 1
        dCart.SetActive(false);
        dCart2.SetActive(false);
        dCart3.SetActive(false);
        dCart4.SetActive(false);

        //for level 2
        m1Cart.SetActive(false);
        m1Cart2.SetActive(false);
        m2Cart.SetActive(false);
        m2Cart2.SetActive(false);
        m3Cart.SetActive(false);
        m3Cart2.SetActive(false);

    }

    void Update()
    {
           
    }

    /// <summary>
    /// Picks a branch by saved level, then a step by int_count; a level whose number matches no
    /// branch, such as 3 or 7, does nothing here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged "cart" count as deliveries; any other collider is ignored.
        if (other.transform.tag == "cart")
        {
            // Levels 1 and 5 share one route of three drops plus a closing entry: counts 0, 1 and
            // 2 each drop and move the marker, and count 3 ends the level.
            if (PlayerPrefs.GetInt("levelConditions") == 1 || PlayerPrefs.GetInt("levelConditions") == 5)
            {
                // First drop: with int_count 0 the cart lands at z 751.9, and the count becomes 1
                // so the next entry takes the following branch.
                if (car.GetComponent<CollisionScript>().int_count == 0)
                {
                    dCart.SetActive(true);
                    fCart2.SetActive(false);                 
                    // Freezing physics before the teleport keeps the cart from being pushed off
                    // the new spot; wait releases it one second later.
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    cart.transform.position = new Vector3(97.78f, 0.07f, 751.9f);
                    cart.transform.rotation = Quaternion.Euler(0, 90, 0);
                    point.transform.position = new Vector3(190.8f, 3, 714.48f);
                    point.transform.rotation = Quaternion.Euler(0, 90, 0);
                    car.GetComponent<CollisionScript>().int_count += 1;
                    // Called by name after one second of scaled time to switch the cart back to
                    // physics.
                    Invoke("wait", 1.0f);
                    
                }
                else if (car.GetComponent<CollisionScript>().int_count == 1)
                {
                    // Second drop, one slot further along z (754.01), with the marker moved for
                    // the third.
                    dCart2.SetActive(true);
                    fCart3.SetActive(false);                                       
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    cart.transform.position = new Vector3(97.78f, 0.07f, 754.01f);
                    cart.transform.rotation = Quaternion.Euler(0, 90, 0);
                    point.transform.position = new Vector3(188.4f, 3, 712.96f);
                    point.transform.rotation = Quaternion.Euler(0, 90, 0);
                    car.GetComponent<CollisionScript>().int_count += 1;
                    Invoke("wait", 1.0f);

                }
                else if (car.GetComponent<CollisionScript>().int_count == 2)
                {
                    // Third drop at z 755.81; after it int_count is 3, so the next entry completes
                    // the level.
                    dCart3.SetActive(true);
                    fCart4.SetActive(false);                   
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    cart.transform.position = new Vector3(97.78f, 0.07f, 755.81f);
                    cart.transform.rotation = Quaternion.Euler(0, 90, 0);
                    point.transform.position = new Vector3(188.4f, 3, 714.4f);
                    point.transform.rotation = Quaternion.Euler(0, 90, 0);
                    car.GetComponent<CollisionScript>().int_count += 1;
                    Invoke("wait", 1.0f);

                }
                else if (car.GetComponent<CollisionScript>().int_count == 3)
                {                                        
                    // The closing entry does not bump int_count, so entering again would call
                    // levelComplete again.
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    levelComplete();
                }
            }
            else if (PlayerPrefs.GetInt("levelConditions") == 2 || (PlayerPrefs.GetInt("levelConditions") == 8 && !firstTime))
            {
                if (car.GetComponent<CollisionScript>().int_count == 0)
                {
                    m1Cart.SetActive(true);
                    dCart4.SetActive(false);
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    cart.transform.position = new Vector3(401.85f, 1.6f, 525.797f);
                    cart.transform.rotation = Quaternion.Euler(0, 180, 0);
                    point.transform.position = new Vector3(449.52f, 1.6f, 537.85f);
                    point.transform.rotation = Quaternion.Euler(0, 90, 0);
                    car.GetComponent<CollisionScript>().int_count += 1;
                    Invoke("wait", 1.0f);

                }
                else if (car.GetComponent<CollisionScript>().int_count == 1)
                {                 
                    cart.GetComponent<Rigidbody>().isKinematic = true; 
                    // Level 8 does not end here: the dummy truck is lifted to y 200, the car is
                    // moved back to the start of the second phase, the marker is set for that
                    // phase, controls are moved to the truck, and firstTime is set so later
                    // entries go to the next branch.
                    if(PlayerPrefs.GetInt("levelConditions") == 8)
                    {
                        car.GetComponent<CollisionScript>().dummyTruck.transform.position = new Vector3(0f, 200f, 0f);
                        car.transform.position = new Vector3(402, 1.79f, 521);
                        car.transform.rotation = Quaternion.Euler(0, 180, 0);
                        point.transform.localPosition = new Vector3(575.82f, 1.6f, 461.54f);
                        point.transform.rotation = Quaternion.Euler(0, 90, 0);
                        car.GetComponent<CollisionScript>().changeControllesToTruck();
                        firstTime = true;
                    }             
                    else
                    {
                        levelComplete();
                    }
                }
            }
            else if (PlayerPrefs.GetInt("levelConditions") == 4 || (PlayerPrefs.GetInt("levelConditions") == 8 && firstTime))
            {
            
                if (car.GetComponent<CollisionScript>().int_count == 0)
                {
                    // Single drop of this route: reveals m2Cart, hides dCart2 and parks the cart
                    // at z 497.073 facing 180 degrees.
                    m2Cart.SetActive(true);
                    dCart2.SetActive(false);
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    cart.transform.position = new Vector3(584.62f, 1.6f, 497.073f);
                    cart.transform.rotation = Quaternion.Euler(0, 180, 0);
                    point.transform.position = new Vector3(575.82f, 1.6f, 459.33f);
                    point.transform.rotation = Quaternion.Euler(0, 90, 0);
                    car.GetComponent<CollisionScript>().int_count += 1;

                    Invoke("wait", 1.0f);
              

                }
                else if (car.GetComponent<CollisionScript>().int_count == 1)
                {
                    // Count 1 means the single drop is done, so the level ends.
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    levelComplete();
                }
            }
            else if (PlayerPrefs.GetInt("levelConditions") == 6)
            {
             
                if (car.GetComponent<CollisionScript>().int_count == 0)
                {
                    m3Cart.SetActive(true);
                    dCart4.SetActive(false);
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    cart.transform.position = new Vector3(458.21f, 1.6f, 510.58f);
                    cart.transform.rotation = Quaternion.Euler(0, 90, 0);
                    point.transform.position = new Vector3(471, 1.6f, 529.97f);
                    point.transform.rotation = Quaternion.Euler(0, 0, 0);
                    car.GetComponent<CollisionScript>().int_count += 1;
                    Invoke("wait", 1.0f);

                }
                else if(car.GetComponent<CollisionScript>().int_count == 1)
                {
                    cart.GetComponent<Rigidbody>().isKinematic = true;
                    levelComplete();
                }
            }
        }
    }
    /// <summary>
    /// Hands the cart back to the physics engine after a drop's one second freeze.
    /// </summary>
    void wait()
    {
        cart.GetComponent<Rigidbody>().isKinematic = false;
    }


    /// <summary>
    /// Ends the level: hides the map and the on-screen controls, pauses all audio, removes the
    /// timer and pause button, slides in a result screen, and saves progress.
    /// </summary>
    public void levelComplete()
    {
        map.SetActive(false);
        car.GetComponent<CollisionScript>().hideCanvas();
        AudioListener.pause = true;
        // A zero-time move to y 4 moves the timer and pause button at once, the same move the
        // pause and game-over paths use.
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        // Level 8 is the last one, so it gets the game complete screen instead of the level
        // complete screen.
        if(PlayerPrefs.GetInt("levelConditions") == 8)
        {
            // The screen waits 0.5 s, slides in over 0.5 s, and only then calls chartAdd on this
            // object, so the ad comes after the screen is in place.
            iTween.MoveTo(GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
        }
        
        // "Level" holds the highest unlocked level: finishing the level equal to it unlocks the
        // next, up to 8. Example: Level 3 and playing 3 saves 4; replaying 2 while Level is 4
        // changes nothing.
        int finLevel = PlayerPrefs.GetInt("Level");
        if (finLevel == PlayerPrefs.GetInt("levelConditions") && finLevel < 8)
        {
            finLevel++;
            PlayerPrefs.SetInt("Level", finLevel);
            print("level updated to " + PlayerPrefs.GetInt("Level"));
        }
           
    }

    /// <summary>
    /// Runs when the result screen has slid in: shows an ad, then freezes the game shortly after.
    /// </summary>
    void chartAdd()
    {
        TsAdsManager.ShowChartboost();
        // The 0.1 s delay runs in scaled time, which still moves here because timeScale is 1 until
        // stuck sets it to 0.
        Invoke("stuck", 0.1f);
    }

    void stuck()
    {
        print("IN Stuck");
        // Stops scaled time and audio so the game stays still behind the result screen.
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

}
