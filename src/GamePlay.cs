/*
 * Runs one level's gameplay screen. Awake turns on the truck or car picked by the static mainmenu
 * mode and index, and Start turns on the level object and places the vehicle at the level's start
 * marker, both chosen as currentlevel minus one. UI buttons call the public methods to pause,
 * resume, restart, leave, rate and change steering, with Time.timeScale 0 freezing play and 1
 * running it. On a fail, GameFailPanel either grants a checkpoint respawn, by freezing the
 * rigidbody and starting unfreeze, or shows the fail panel. unfreeze moves the vehicle to a
 * transform that Spawn caches two seconds after Awake. The vehicle is looked up by tag, "Truck" in
 * mode 1 and "cars" in mode 2, so any other mode value makes these methods skip it.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System.Runtime.CompilerServices;

/// <summary>
/// Attribute with no members; its constructor takes a Type and discards it, so applying it only
/// marks a method.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}

public class GamePlay : MonoBehaviour
{
	public GameObject GamePlayPannel;

	public GameObject FailPannel;

	public GameObject PausePannel;

	public GameObject RateusPanel;

	public GameObject LoadingScreenPanel;

	public GameObject changeCameraButton;

	private int index;

	/// <summary>
	/// Steering mode kept across scene loads because it is static: 0 is set by Accelerometer, 1 by
	/// Steer, 2 by tilt. controlButton reads it to grey out the active choice.
	/// </summary>
	public static int controlindex;

	private bool isGearSwitched;

	public GameObject Jeepplayers;

	public GameObject Carplayers;

	public GameObject positions;

	public bool cambool;

	private float offset;

	public AudioSource audio;

	public AudioClip Buttonaudiclip;

	public AudioClip completeaudiclip;

	public AudioClip failaudiclip;

	public GameObject LevelsParent;

	public GameObject LevelsLevel;

	public GameObject controlPanel;

	public GameObject TiltButton;

	public GameObject SteerButton;

	public GameObject AccelerometeButton;

	public GameObject cntrlButton;

	/// <summary>
	/// Camera index cycled by buttonsArgs through 0 to 3.
	/// </summary>
	public int indexForCam;

	/// <summary>
	/// The four respawn transforms stay null until Spawn runs, two seconds after Awake; unfreeze
	/// reads them.
	/// </summary>
	public Transform ReSpawn1;

	public Transform ReSpawn2;

	public Transform ReSpawn3;

	public Transform ReSpawn4;

	/// <summary>
	/// Set in Start, so other scripts reaching GamePlay.instance during Awake find no value yet.
	/// </summary>
	public static GamePlay instance;

	public bool saveme;

	private void Awake()
	{
		// Mode 1 uses the truck list and mode 2 the car list. The chosen child is activated, then
		// unparented so it no longer moves or deactivates with the list object.
		if (mainmenu.currentmode == 1)
		{
			Jeepplayers.transform.GetChild(mainmenu.currentTruck).gameObject.SetActive(true);
			Jeepplayers.transform.GetChild(mainmenu.currentTruck).transform.parent = null;
		}
		else if (mainmenu.currentmode == 2)
		{
			Carplayers.transform.GetChild(mainmenu.currentCar).gameObject.SetActive(true);
			Carplayers.transform.GetChild(mainmenu.currentCar).transform.parent = null;
		}
		// Deferred so respawn points are looked up after the level object is activated in Start.
		Invoke("Spawn", 2f);
	}

	public void Reset()
	{
		if (mainmenu.currentmode == 2)
		{
			// BroadcastMessage sends "Reset" to the vehicle and all its children;
			// DontRequireReceiver avoids an error when none of them handles it.
			GameObject.FindGameObjectWithTag("cars").gameObject.BroadcastMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
		if (mainmenu.currentmode == 1)
		{
			GameObject.FindGameObjectWithTag("Truck").gameObject.BroadcastMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Start()
	{
		instance = this;
		// Resets time in case the previous scene left the game paused at 0.
		Time.timeScale = 1f;
		isGearSwitched = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		cambool = false;
		index = 0;
		// Levels are 1-based and children are 0-based: level 3 activates child index 2, and the
		// same index picks the start marker below.
		LevelsParent = LevelsLevel.transform.GetChild(mainmenu.currentlevel - 1).gameObject;
		LevelsParent.SetActive(true);
		if (mainmenu.currentmode == 1)
		{
			GameObject.FindGameObjectWithTag("Truck").transform.position = positions.transform.GetChild(mainmenu.currentlevel - 1).transform.position;
			GameObject.FindGameObjectWithTag("Truck").transform.rotation = positions.transform.GetChild(mainmenu.currentlevel - 1).transform.rotation;
		}
		else if (mainmenu.currentmode == 2)
		{
			GameObject.FindGameObjectWithTag("cars").transform.position = positions.transform.GetChild(mainmenu.currentlevel - 1).transform.position;
			GameObject.FindGameObjectWithTag("cars").transform.rotation = positions.transform.GetChild(mainmenu.currentlevel - 1).transform.rotation;
		}
		// Enables the fifth child (index 4) of the object tagged "Camera".
		GameObject.FindGameObjectWithTag("Camera").transform.GetChild(4).gameObject.SetActive(true);
		saveme = false;
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
			AdsManager.Instance.HideBanner();
		}
	}

	private void Update()
	{

	}

    public void OKFAn()
    {
        // Closes the info panel and restores time scale 1, resuming play after the panel froze it.
        PlayerScript.instance.FaninfoPanel.SetActive(false);
        Time.timeScale = 1f;
    }
    public void OkMine()
    {
        PlayerScript.instance.MineInfoPanel.SetActive(false);
        Time.timeScale = 1f;
    }

	private void Spawn()
	{
		// Each lookup needs exactly one active object with that tag; if none is found, reading
		// transform throws and the later assignments in this method do not run.
		ReSpawn1 = GameObject.FindGameObjectWithTag("ReSpawn1").transform;
		ReSpawn2 = GameObject.FindGameObjectWithTag("ReSpawn2").transform;
		ReSpawn3 = GameObject.FindGameObjectWithTag("ReSpawn3").transform;
		ReSpawn4 = GameObject.FindGameObjectWithTag("ReSpawn4").transform;
	}

	public void Restart()
	{
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
		}
		audio.PlayOneShot(Buttonaudiclip, 1f);
		// Reloads the current scene, which runs Awake and Start again from a clean state.
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Shows an interstitial unless ads are removed, then hides the loading panel after 3 seconds
	/// of scaled time.
	/// </summary>
	public IEnumerator modeloadingPanel()
	{
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
			AdsManager.Instance.ShowInterstitial();
		}
		yield return new WaitForSeconds(3f);
		LoadingScreenPanel.SetActive(false);
	}

	public void MainMenu()
	{
		audio.PlayOneShot(Buttonaudiclip, 1f);
		LoadingScreenPanel.SetActive(true);
		Application.LoadLevel(1);
		StartCoroutine("modeloadingPanel");
	}

	public void NextButton()
	{
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
			AdsManager.Instance.ShowInterstitial();
		}
		audio.PlayOneShot(Buttonaudiclip, 1f);
		// A static field, so the value outlives the scene change to index 1.
		mainmenu.levleselect = true;
		Application.LoadLevel(1);
	}

	public void GameFailPanel()
	{
		// The fail sound plays whether or not a second chance follows.
		audio.PlayOneShot(failaudiclip, 1f);
		print("levle fail");
		// OnTriggerEnter counts the fail before calling here, so the second chance is given on the
		// first fail (againPlay below 2) while levelfail is set. The first checkpoint flag set wins,
		// in order 1 to 4. If none is set, nothing happens: no respawn and no fail panel.
		if (PlayerScript.againPlay < 2 && PlayerScript.instance.levelfail)
		{
			if (PlayerScript.instance.Spwan1)
			{
				if (mainmenu.currentmode == 1)
				{
					// Time must run because unfreeze waits with WaitForSeconds, which uses scaled
					// time and would never finish at 0. FreezeAll holds the vehicle still during
					// that second.
					Time.timeScale = 1f;
					GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					print("chance allow");
					StartCoroutine(unfreeze());
				}
				else if (mainmenu.currentmode == 2)
				{
					Time.timeScale = 1f;
					GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					print("chance allow");
					StartCoroutine(unfreeze());
				}
			}
			else if (PlayerScript.instance.Spwan2)
			{
				if (mainmenu.currentmode == 1)
				{
					GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					Time.timeScale = 1f;
					print("chance allow on point 2");
					StartCoroutine(unfreeze());
				}
				else if (mainmenu.currentmode == 2)
				{
					Time.timeScale = 1f;
					GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					print("chance allow");
					StartCoroutine(unfreeze());
				}
			}
			else if (PlayerScript.instance.Spwan3)
			{
				if (mainmenu.currentmode == 1)
				{
					GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					Time.timeScale = 1f;
					print("chance allow on point 2");
					StartCoroutine(unfreeze());
				}
				else if (mainmenu.currentmode == 2)
				{
					Time.timeScale = 1f;
					GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					print("chance allow");
					StartCoroutine(unfreeze());
				}
			}
			else if (PlayerScript.instance.Spwan4)
			{
				if (mainmenu.currentmode == 1)
				{
					GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					Time.timeScale = 1f;
					print("chance allow on point 2");
					StartCoroutine(unfreeze());
				}
				else if (mainmenu.currentmode == 2)
				{
					Time.timeScale = 1f;
					GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					print("chance allow");
					StartCoroutine(unfreeze());
				}
			}
		}
		else
		{
			// Out of chances: the fail panel replaces the gameplay panel and time scale 0 stops
			// physics and scaled coroutines until another scene loads.
			FailPannel.SetActive(true);
			print("chance khtm");
			GamePlayPannel.SetActive(false);

			if (PlayerPrefs.GetInt("removeads") == 0)
			{
				AdsManager.Instance.ShowBannerAtTop();
				AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp();
			}
			Time.timeScale = 0f;
		}
	}

	public void GamePauseButton()
	{
		audio.PlayOneShot(Buttonaudiclip, 1f);
		print("pause button");
		// Swaps panels and stops time; resumeButton reverses both steps and hides the banner
		// again.
		PausePannel.SetActive(true);
		GamePlayPannel.SetActive(false);
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp();
		}
		Time.timeScale = 0f;
	}

	public void resumeButton()
	{
		print("resumme button");

       
		GamePlayPannel.SetActive(true);
		PausePannel.SetActive(false);
		Time.timeScale = 1f;
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
			AdsManager.Instance.HideBanner();
		}
	}

	public void SwitchGear()
	{
	}

	public void YesButton()
	{
		// Plays the click through this object's own AudioSource with the clip from the shared
		// instance, then opens the app's store page.
		GetComponent<AudioSource>().PlayOneShot(instance.Buttonaudiclip, 1f);
		print("RateButton Pressed");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stunt.tracks.game");
	}

	public void NOButton()
	{
		GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip, 1f);
		// Declining the rating prompt moves on to PlayerScript's level complete panel.
		PlayerScript.instance.LevelCompletePanel.SetActive(true);
		instance.RateusPanel.SetActive(false);
	}

	public void buttonsArgs(string btnName)
	{
		if (btnName == "cam")
		{
			// Wraps forward: 3 becomes 4 and resets to 0. The negative branch applies only if the
			// field starts below -1, e.g. -5 becomes -4 and is set to 3. Any other btnName is
			// ignored.
			indexForCam++;
			if (indexForCam >= 4)
			{
				indexForCam = 0;
			}
			else
			{
				if (indexForCam < 0)
				{
					indexForCam = 3;
				}
			}
		}
	}

	public void controlButton()
	{
		controlPanel.SetActive(true);
		// The button for the mode already in use is made non-interactable and the other two are
		// enabled. For a controlindex outside 0 to 2 the buttons keep their previous states.
		if (controlindex == 1)
		{
			TiltButton.GetComponent<Button>().interactable = true;
			SteerButton.GetComponent<Button>().interactable = false;
			AccelerometeButton.GetComponent<Button>().interactable = true;
		}
		if (controlindex == 0)
		{
			TiltButton.GetComponent<Button>().interactable = true;
			SteerButton.GetComponent<Button>().interactable = true;
			AccelerometeButton.GetComponent<Button>().interactable = false;
		}
		if (controlindex == 2)
		{
			TiltButton.GetComponent<Button>().interactable = false;
			SteerButton.GetComponent<Button>().interactable = true;
			AccelerometeButton.GetComponent<Button>().interactable = true;
		}
		// The control button stays hidden until tilt, Steer or Accelerometer closes the panel and
		// shows it again.
		cntrlButton.SetActive(false);
	}

	public void tilt()
	{
		// controlindex changes even when the mode is neither 1 nor 2, but then the panel stays
		// open and the controller is left unchanged.
		controlindex = 2;
		if (mainmenu.currentmode == 1)
		{
			// Tilt mode: wheel steering off and accelerometer steering on.
			GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
			controlPanel.SetActive(false);
			cntrlButton.SetActive(true);
		}
		else if (mainmenu.currentmode == 2)
		{
			GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
			controlPanel.SetActive(false);
			cntrlButton.SetActive(true);
		}
	}

	public void Steer()
	{
		controlindex = 1;
		if (mainmenu.currentmode == 1)
		{
			// Wheel steering on, accelerometer steering off.
			GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
			GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			controlPanel.SetActive(false);
			cntrlButton.SetActive(true);
		}
		else if (mainmenu.currentmode == 2)
		{
			GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
			GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			controlPanel.SetActive(false);
			cntrlButton.SetActive(true);
		}
	}

	public void Accelerometer()
	{
		controlindex = 0;
		if (mainmenu.currentmode == 1)
		{
			// Both steering flags off, so neither the steering wheel nor the accelerometer is
			// used.
			GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			controlPanel.SetActive(false);
			cntrlButton.SetActive(true);
		}
		else if (mainmenu.currentmode == 2)
		{
			GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
			GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
			controlPanel.SetActive(false);
			cntrlButton.SetActive(true);
		}
	}

	public IEnumerator unfreeze()
	{
		// Waits one second of scaled time, which GameFailPanel keeps running by setting time scale
		// to 1.
		yield return new WaitForSeconds(1f);
		// The flags are read again after the wait, in the same 1 to 4 order as GameFailPanel, so a
		// flag changed during the second decides the point used. The vehicle takes the respawn
		// transform's position and rotation, its controller is enabled and FreezeAll is lifted.
		if (PlayerScript.instance.Spwan1)
		{
			if (mainmenu.currentmode == 1)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("Truck").transform.position = ReSpawn1.position;
				GameObject.FindGameObjectWithTag("Truck").transform.rotation = ReSpawn1.rotation;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().enabled = true;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
			else if (mainmenu.currentmode == 2)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("cars").transform.position = ReSpawn1.position;
				GameObject.FindGameObjectWithTag("cars").transform.rotation = ReSpawn1.rotation;
				GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().enabled = true;
				GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
		}
		else if (PlayerScript.instance.Spwan2)
		{
			if (mainmenu.currentmode == 1)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("Truck").transform.position = ReSpawn2.position;
				GameObject.FindGameObjectWithTag("Truck").transform.rotation = ReSpawn2.rotation;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().enabled = true;
			}
			else if (mainmenu.currentmode == 2)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("cars").transform.position = ReSpawn2.position;
				GameObject.FindGameObjectWithTag("cars").transform.rotation = ReSpawn2.rotation;
				GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().enabled = true;
				GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
		}
		else if (PlayerScript.instance.Spwan3)
		{
			if (mainmenu.currentmode == 1)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("Truck").transform.position = ReSpawn3.position;
				GameObject.FindGameObjectWithTag("Truck").transform.rotation = ReSpawn3.rotation;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().enabled = true;
			}
			else if (mainmenu.currentmode == 2)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("cars").transform.position = ReSpawn3.position;
				GameObject.FindGameObjectWithTag("cars").transform.rotation = ReSpawn3.rotation;
				GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().enabled = true;
				GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
		}
		else if (PlayerScript.instance.Spwan4)
		{
			if (mainmenu.currentmode == 1)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("Truck").transform.position = ReSpawn4.position;
				GameObject.FindGameObjectWithTag("Truck").transform.rotation = ReSpawn4.rotation;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().enabled = true;
			}
			else if (mainmenu.currentmode == 2)
			{
				print("Change Rot");
				GameObject.FindGameObjectWithTag("cars").transform.position = ReSpawn4.position;
				GameObject.FindGameObjectWithTag("cars").transform.rotation = ReSpawn4.rotation;
				GameObject.FindGameObjectWithTag("cars").GetComponent<RCCCarControllerV2>().enabled = true;
				GameObject.FindGameObjectWithTag("cars").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
		}
	}
}
