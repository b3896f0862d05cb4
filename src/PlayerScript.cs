/*
 * Handles the player vehicle's level events. Each frame it places the camera according to
 * GamePlay.instance.indexForCam. Trigger zones set roll flags, and FixedUpdate reads them to push
 * the tagged roller bodies. Trigger tags also handle failing, finishing, slow motion, info panels
 * that pause the game, and respawn checkpoints. Finishing saves progress and coins to PlayerPrefs,
 * brings the car to a halt, shows ads unless they were removed, and freezes time four seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    public GameObject finishAnimation;
    public GameObject LevelCompletePanel;
    public GameObject roller1;
    public GameObject roller2;
    public GameObject roller3;
    public GameObject roller4;

    public bool roll1;
    public bool roll2;
    public bool roll3;
    public bool roll4;
    public Text ScoreText;
    public bool LevelCompletebool;
    /// <summary>
    /// This is reset to 0 in Start. LevelComplete adds its reward to the "coins" PlayerPrefs key,
    /// not to this field.
    /// </summary>
    public static int coins = 0;

    public float speed1 = 4.0f;
    public float speed2 = 2.0f;
    public GameObject Maincamera;
    public Transform Pos3;
    public Transform Pos4;
    public Transform Pos5;
    public bool campos;
    public Vector3 value;
    public GameObject jeepExplosionEffect;
    public GameObject FaninfoPanel;
    public GameObject MineInfoPanel;
    /// <summary>
    /// This is assigned in Start, not Awake, so it is unset for any code that reads it before this
    /// component's Start has run.
    /// </summary>
    public static PlayerScript instance;
    /// <summary>
    /// Counts FailPoint hits. As a static field it keeps its value across scene reloads, and Start
    /// does not reset it.
    /// </summary>
    public static int againPlay;
    public bool levelfail;

    /// <summary>
    /// These record the last respawn checkpoint entered. All four are false until a ReSpawn trigger
    /// is hit, and each hit leaves exactly one of them true.
    /// </summary>
    public bool Spwan1;
    public bool Spwan2;
    public bool Spwan3;
    public bool Spwan4;
    void Start()
    {
        instance = this;
        coins = 0;
        MineInfoPanel.SetActive(false);
        // The roller lookup runs 2 seconds after Start. Until then the roller fields keep their
        // Inspector values.
        Invoke("Roller", 2.0f);
        roll1 = false;
        roll2 = false;
        LevelCompletebool = false;
    }

    // Update is called once per frame
    public void Update()
    {
        // Index 0 hands control to the car camera. Indexes 1 to 3 disable it and pull the camera
        // to Pos3, Pos4 or Pos5. Any other value leaves the camera untouched.
        if (GamePlay.instance.indexForCam == 0)
        {
            Maincamera.GetComponent<RCCCarCamera>().enabled = true;
        }
        else if (GamePlay.instance.indexForCam == 1)
        {
            Maincamera.GetComponent<RCCCarCamera>().enabled = false;
            // At 60 fps, deltaTime * 100 is about 1.67. Lerp clamps t to 1, so the camera snaps to
            // the target pose in a single frame instead of easing toward it.
            Maincamera.transform.position = Vector3.Lerp(Maincamera.transform.position, Pos3.position, Time.deltaTime * 100);
            Maincamera.transform.rotation = Quaternion.Lerp(Maincamera.transform.rotation, Pos3.rotation, Time.deltaTime * 100);
        }
        else if (GamePlay.instance.indexForCam == 2)
        {
            Maincamera.GetComponent<RCCCarCamera>().enabled = false;
            Maincamera.transform.position = Vector3.Lerp(Maincamera.transform.position, Pos4.position, Time.deltaTime * 100);
            Maincamera.transform.rotation = Quaternion.Lerp(Maincamera.transform.rotation, Pos4.rotation, Time.deltaTime * 100);
        }
        else if (GamePlay.instance.indexForCam == 3)
        {
            Maincamera.GetComponent<RCCCarCamera>().enabled = false;
            Maincamera.transform.position = Vector3.Lerp(Maincamera.transform.position, Pos5.position, Time.deltaTime * 100);
            Maincamera.transform.rotation = Quaternion.Lerp(Maincamera.transform.rotation, Pos5.rotation, Time.deltaTime * 100);
        }
    }
    void Roller()
    {
        // Each lookup returns an active object with that tag, or null if none exists. It
        // overwrites whatever was assigned in the Inspector.
        roller1 = GameObject.FindGameObjectWithTag("b1");
        roller2 = GameObject.FindGameObjectWithTag("b2");
        roller3 = GameObject.FindGameObjectWithTag("b3");
        roller4 = GameObject.FindGameObjectWithTag("b4");
    }
    void FixedUpdate()
    {
        // Each force is applied on every physics step while its flag is true, and nothing here
        // clears a flag once it is set. The direction comes from this vehicle's axes, not the
        // roller's. Rollers 1 and 3 use speed1, and roller 2 uses speed2.
        if (roll1 == true)
        {
            roller1.GetComponent<Rigidbody>().AddForce(transform.up * speed1);
        }
        if (roll2 == true)
        {
            roller2.GetComponent<Rigidbody>().AddForce(transform.up * speed2);
        }
        if (roll3 == true)
        {
            roller3.GetComponent<Rigidbody>().AddForce(transform.up * speed1);
        }
        if (roll4 == true)
        {
            // Roller 4 is pushed sideways along this vehicle's right axis instead of up.
            roller4.GetComponent<Rigidbody>().AddForce(transform.right * speed2);
        }
    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "RollPoint1")
        {
            // On levels 6 to 10, entering the first roll point starts rollers 1, 2 and 3 together.
            // On other levels it starts only roller 1.
            if (mainmenu.currentlevel == 6 || mainmenu.currentlevel == 7 || mainmenu.currentlevel == 8 || mainmenu.currentlevel == 9 || mainmenu.currentlevel == 10)
            {
                roll1 = true;
                roll2 = true;
                roll3 = true;
            }
            else
            {
                roll1 = true;
            }
        }
        if (col.gameObject.tag == "RollPoint2")
        {

            roll2 = true;
        }
        if (col.gameObject.tag == "RollPoint3")
        {

            roll3 = true;
        }
        if (col.gameObject.tag == "RollPoint4")
        {
            roll4 = true;
        }
    }
    void OnTriggerExit(Collider obj)
    {
        // The finish object is deactivated before its first child's Animator receives the
        // "outFinish" trigger.
        if (obj.gameObject.tag == "FinishLine")
        {
            finishAnimation.SetActive(false);
            finishAnimation.transform.GetChild(0).GetComponent<Animator>().SetTrigger("outFinish");
        }
    }
    public void LevelComplete()
    {
        // Level 3 shows the rate panel in place of the level-complete panel.
        if (mainmenu.currentlevel == 3)
        {
            GamePlay.instance.RateusPanel.SetActive(true);
            GamePlay.instance.GamePlayPannel.SetActive(false);
        }
        else
        {
            LevelCompletePanel.SetActive(true);
            GamePlay.instance.GamePlayPannel.SetActive(false);
        }
        print("Game Complete");
        // Turns on the sixth child of the object tagged "Camera".
        GameObject.FindGameObjectWithTag("Camera").transform.GetChild(5).gameObject.SetActive(true);//completeLight        
        GamePlay.instance.audio.PlayOneShot(GamePlay.instance.completeaudiclip, 1);
        // GetInt returns 0 when the key is missing, so the first completion always saves. A replay
        // of an earlier level leaves the stored value unchanged.
        if (mainmenu.currentlevel >= PlayerPrefs.GetInt("level"))
        {
            PlayerPrefs.SetInt("level", mainmenu.currentlevel);
            print("Level");
        }
        // Each completion adds 300. For example, a stored 1200 becomes 1500, and the new total is
        // displayed.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
        ScoreText.text = (PlayerPrefs.GetInt("coins")).ToString();
        // Halts the car: speed is set to zero, drag is raised to 5, the skid and brake clips are
        // cleared, and full brake and handbrake are applied.
        GetComponent<RCCCarControllerV2>().speed = 0f;
        GetComponent<RCCCarControllerV2>().GetComponent<Rigidbody>().drag = 5f;
        GetComponent<RCCCarControllerV2>().asphaltSkidClip = null;
        GetComponent<RCCCarControllerV2>().grassSkidClip = null;
        GetComponent<RCCCarControllerV2>().sandSkidClip = null;
        GetComponent<RCCCarControllerV2>().brakeClip = null;
        GetComponent<RCCCarControllerV2>().brakeInput=1f;
        GetComponent<RCCCarControllerV2>().handbrakeInput = 1f;
        GamePlay.instance.GamePlayPannel.SetActive(false);
      
        // A missing "removeads" key also reads as 0, so ads show until that key is set to a
        // nonzero value.
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
           AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial();
        }
        LevelCompletebool = true;

        // Invoke counts scaled time. If timeScale is 0.2 at this moment, the freeze arrives after
        // 20 real seconds.
        Invoke("TimeScale", 4f);
    }
    public void TimeScale()
    {
        Time.timeScale = 0;
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "FailPoint")
        {
            print("GameOver");
                levelfail = true;
                // Each entry into a FailPoint increments this counter, so the same zone can count
                // more than once.
                againPlay++;
                print(againPlay);
            print(levelfail);
            GamePlay.instance.GameFailPanel();
        }

        if (col.gameObject.tag == "ForceTag")
        {
            print("TriggerEntered");
            // The force runs along the world z axis, and the torque spins the vehicle about its
            // own up axis.
            gameObject.GetComponent<Rigidbody>().AddForce(0f, 0f, -950000f);
            GetComponent<Rigidbody>().AddTorque(transform.up * -950000f);
            print("Force Added");
        }

        if (col.gameObject.tag == "FinishLine")
        {
            // Mode 1 adds drag to the object tagged "Truck", and mode 2 to the object tagged
            // "cars". In any other mode the finish line does nothing here.
            if (mainmenu.currentmode == 1)
            {
                print("Level Complete");
                LevelCompletebool = true;
      
                // These 0.9 inputs are replaced by 1 inside LevelComplete, which runs right after.
                GetComponent<RCCCarControllerV2>().brakeInput = 0.9f;
                GetComponent<RCCCarControllerV2>().handbrakeInput = 0.9f;
                GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().GetComponent<Rigidbody>().drag = 5f;
                LevelComplete();
            }
            else if (mainmenu.currentmode == 2)
            {
                print("Level Complete");
                LevelCompletebool = true;
            
                GetComponent<RCCCarControllerV2>().brakeInput = 0.9f;
                GetComponent<RCCCarControllerV2>().handbrakeInput = 0.9f;
                GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().GetComponent<Rigidbody>().drag = 5f;
                LevelComplete();
            }
        }
        if (col.gameObject.tag == "SlowTrigger")
        {
            campos = true;
            // Scaling fixedDeltaTime with timeScale keeps 50 physics steps per real second (0.02 ×
            // 0.2 = 0.004 game seconds per step), so motion stays smooth in slow motion.
            Time.timeScale = 0.2f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            print("slow Trigger start");
        }

        if (col.gameObject.tag == "FastTrigger")
        {
            campos = false;
            // Restores normal speed and the 0.02-second physics step.
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            print("Fast Trigger Start");
        }
        if (col.gameObject.tag == "torque")
        {
            Debug.Log("Torque Increased");
        }
        if (col.gameObject.tag == "anim")
        {
            Debug.Log("Rotate Anim play");
        }
        if (col.gameObject.tag == "MineHelpTag")
        {
            MineInfoPanel.SetActive(true);
            // Pauses the game while the panel is open. Nothing in this script resumes it.
            Time.timeScale = 0;
        }
        if (col.gameObject.tag == "fantrigger")
        {
            FaninfoPanel.SetActive(true);
            Time.timeScale = 0;
        }
        if (col.gameObject.tag == "ReSpawn1")
        {
            // Entering a checkpoint marks it as the current one and clears the other three, so the
            // most recent checkpoint always wins.
            Spwan1 = true;
            Spwan2 = false;
            Spwan3 = false;
            Spwan4 = false;
            print("ReSpawn Position get");

        }
        if (col.gameObject.tag == "ReSpawn2")
        {
            Spwan1 = false;
            Spwan2 = true;
            Spwan3 = false;
            Spwan4 = false;
            print("ReSpawn Position get");
        }
        if (col.gameObject.tag == "ReSpawn3")
        {
            Spwan1 = false;
            Spwan2 = false;
            Spwan3 = true;
            Spwan4 = false;
            print("ReSpawn Position get");
        }
        if (col.gameObject.tag == "ReSpawn4")
        {
            Spwan1 = false;
            Spwan2 = false;
            Spwan3 = false;
            Spwan4 = true;
            print("ReSpawn Position get");
        }
    }
}
