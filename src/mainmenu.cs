/*
 * Runs a Unity main menu by switching panels on and off, and uses PlayerPrefs to keep coins, owned
 * trucks and cars, the highest unlocked level and the sound setting between sessions. Start
 * rebuilds the panel state and the lock, coin and sound displays from those keys. UI buttons then
 * call Buttons with a string name, leftRight to browse vehicles, Truckselection to confirm one and
 * levelselection to load scene index 2. The static fields keep the chosen mode, vehicle and level
 * across scene loads. Mode 1 is the truck path and mode 2 the car path everywhere in the class.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class mainmenu : MonoBehaviour
{
    /// <summary>
    /// Level picked in levelselection; starts at 1 until a level button is pressed.
    /// </summary>
    public static int currentlevel = 1;
	/// <summary>
	/// Stays 0 until a mode button sets it to 1 (trucks) or 2 (cars); back navigation,
	/// Truckselection and leftRight all branch on it.
	/// </summary>
	public static int currentmode ;
	public static int currentTruck ;
	public static int currentCar;
	public GameObject playButton;
	public GameObject playButtonTruck;
	public GameObject BuyButton;
    public GameObject playButtonCar;
    public GameObject BuyButtonCar;

    public Text ScoreText;
    public Text CarScoreText;

	public GameObject mainPanel;
	public GameObject TruckSelectionPanel;
    public GameObject CarSelectionPanel;
	public GameObject LevelSelectionPanel ;
	public GameObject ModeSelectionPanel ;
	public GameObject quitPanel ;
	public GameObject settingPanel;
	public GameObject notEnoughCoinsPanel;
	public GameObject LoadingScreenPanel;
	public GameObject soundBtn;

	/// <summary>
	/// Buy indexes this by Truckindex, which leftRight keeps within 0..2, so it needs an entry for
	/// each of those indexes; CarPrices works the same way with Carindex.
	/// </summary>
	public List<int> TruckPrices;
    public List<int> CarPrices;
    public GameObject Truck1;
	public GameObject Truck2;
	public GameObject Truck3;

    public GameObject Car1;
    public GameObject Car2;
    public GameObject Car3;

    public GameObject rightButton;
	public GameObject LeftButton;
	/// <summary>
	/// Vehicle currently shown while browsing, not the confirmed choice; Start resets both indexes
	/// to 0.
	/// </summary>
	public int Truckindex;
    public int Carindex;

    /// <summary>
    /// True when the saved "sound" key is 0, which is also the value read when the key is absent,
    /// so sound starts on for a new install.
    /// </summary>
    public static bool isSound;
	public AudioSource audio;
	public AudioClip Buttonaudiclip;
	public Sprite[] musicONOff;
	public Sprite[] soundONOff;
	public GameObject lvls;


	public GameObject lockButton1;
	public GameObject lockButton2;

    public GameObject CarlockButton1;
    public GameObject CarlockButton2;
    
    public GameObject Trucks;
    public GameObject Cars;

    /// <summary>
    /// When true on entry, Start skips the main panel and reopens level selection for the current
    /// mode, then clears the flag.
    /// </summary>
    public static bool levleselect;


    void Start ()
	{
        
        // WaitForSeconds runs on scaled time, so the loading-panel coroutines started here would
        // never finish if the time scale were left at 0.
        Time.timeScale = 1f;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (levleselect==true)
        {
			// A missing "removeads" key reads as 0, so the interstitial shows unless that key has
			// been set to something else.
			if (PlayerPrefs.GetInt("removeads") == 0)
			{
                AdsManager.Instance.ShowInterstitial();
            }
            if (currentmode == 1){
				mainPanel.SetActive (false);
				TruckSelectionPanel.SetActive (false);
				LevelSelectionPanel.SetActive (true); 
				// Started by name, so the string must match the coroutine method; it hides the
				// loading panel after 2 seconds.
				StartCoroutine ("crossLoading");

			}
			if (currentmode == 2) {
                    mainPanel.SetActive(false);
                    CarSelectionPanel.SetActive(false);
                    LevelSelectionPanel.SetActive(true);
                    StartCoroutine("crossLoading");
            }

        }
        else
        {
            mainPanel.SetActive(true);
        }
		// Browsing restarts at the first vehicle, while the static currentTruck and currentCar
		// keep the last confirmed choice.
		Truckindex = 0;
        Carindex = 0;
       

        // Only slots 1 and 2 have lock overlays; each is hidden once its ownership key is 1.
        if (PlayerPrefs.GetInt("Truck1") == 1)
		{
			lockButton1.SetActive(false);
		}
		if (PlayerPrefs.GetInt("Truck2") == 1)
		{
			lockButton2.SetActive(false);
		}

        if (PlayerPrefs.GetInt("Car1") == 1)
        {
            CarlockButton1.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Car2") == 1)
        {
            CarlockButton2.SetActive(false);
        }
        // Both labels show the same shared coin balance, and Buy refreshes both of them.
        ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
        CarScoreText.text = PlayerPrefs.GetInt("coins").ToString();
        isSound = PlayerPrefs.GetInt("sound", 0) == 0;
		if(isSound)
		{
			soundBtn.GetComponent<Image>().sprite = soundONOff[0];
		}
		else
		{
			soundBtn.GetComponent<Image>().sprite = soundONOff[1];
			print ("sound off");
		}
		// Pausing the AudioListener silences all game audio at once, not only this menu's
		// AudioSource.
		AudioListener.pause = !isSound;
		// Writing ownership for slot 0 on every start makes the first truck and car always owned,
		// so leftRight shows Play rather than Buy for them.
		PlayerPrefs.SetInt ("Truck0" , 1);
        PlayerPrefs.SetInt("Car0", 1);

        // Unlocks level buttons 0 through the saved "level" value inclusive, so with "level" = 3
        // the first four children of lvls become interactable. The loop stops at the last child, so
        // a saved value at or past the child count unlocks them all.
        for (int i = 0; i <= PlayerPrefs.GetInt("level") && i < lvls.transform.childCount; i++)
		{
			lvls.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}

        // Cleared so a later ordinary load of this scene opens on the main panel.
        levleselect = false;
        AdsManager.Instance.ShowBannerAtTop();
    }
	  
    public IEnumerator crossLoading()
    {
        yield return new WaitForSeconds(2f);
        LoadingScreenPanel.SetActive(false);
    }

	void Update ()
	{
	
	}
	/// <summary>
	/// Each name is tested in its own if, so an unknown name does nothing.
	/// </summary>
	public void Buttons (string btn_name)
	{
        
        if (btn_name == "play")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
			ModeSelectionPanel.SetActive (true);
			mainPanel.SetActive (false);
            AdsManager.Instance.ShowInterstitial();
        }

        // Only the first active panel in this order is handled, which makes back step from level
        // selection to vehicle selection to mode selection to the main panel; back on the main
        // panel opens the quit panel.
        if (btn_name == "back")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);

			if (mainPanel.activeSelf)
			{
				mainPanel.SetActive (false);
				quitPanel.SetActive (true);
				if (PlayerPrefs.GetInt ("removeads") == 0)
				{
                    AdsManager.Instance.ShowUnityAdd();
                }
			}
			else if (ModeSelectionPanel.activeSelf)
			{
				ModeSelectionPanel.SetActive (false);
				mainPanel.SetActive (true);
				quitPanel.SetActive (false);
			}
			else if (LevelSelectionPanel.activeSelf)
			{
				// Returns to the vehicle panel of the current mode; if currentmode is neither 1
				// nor 2, back does nothing here.
				if (currentmode == 1)
                {
					LevelSelectionPanel.SetActive (false);
					TruckSelectionPanel.SetActive (true);
					quitPanel.SetActive (false);
				}
                else if (currentmode == 2)
                {
                    LevelSelectionPanel.SetActive(false);
                    CarSelectionPanel.SetActive(true);
                    quitPanel.SetActive(false);
                    AdsManager.Instance.ShowInterstitial();
                }

            }
			else if (settingPanel.activeSelf)
			{
				settingPanel.SetActive (false);
				mainPanel.SetActive (true);
			}
			else if (TruckSelectionPanel.activeSelf)
			{
				TruckSelectionPanel.SetActive (false);
				ModeSelectionPanel.SetActive (true);
                AdsManager.Instance.ShowInterstitial();
            }
            else if (CarSelectionPanel.activeSelf)
            {
                CarSelectionPanel.SetActive(false);
                ModeSelectionPanel.SetActive(true);
            }
        }

        if (btn_name == "setting")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
			settingPanel.SetActive (true);
			mainPanel.SetActive (false);
		}

		if (btn_name == "quitYes")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
            Application.Quit();
        }

		if (btn_name == "quitNo")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
			quitPanel.SetActive (false);
			mainPanel.SetActive (true);
			if (PlayerPrefs.GetInt ("removeads") == 0)
            {
                AdsManager.Instance.ShowUnityAdd();
            }
        }
        // The loading panel covers the car selection panel being switched on beneath it, and
        // modeloadingPanel removes it after 3 seconds.
        if (btn_name == "CarMode")
		{
            LoadingScreenPanel.SetActive(true);
            StartCoroutine("modeloadingPanel");

            CarSelectionPanel.SetActive(true);
            ModeSelectionPanel.SetActive (false);
			currentmode = 2;

            AdsManager.Instance.ShowInterstitial();
        }
        if (btn_name == "JeepMode")
		{
            LoadingScreenPanel.SetActive(true);
            StartCoroutine("modeloadingPanel");

            TruckSelectionPanel.SetActive(true);
			ModeSelectionPanel.SetActive (false);
            currentmode = 1;


			AdsManager.Instance.ShowInterstitial();
        }

        if (btn_name == "Ok")
		{
			audio.PlayOneShot (Buttonaudiclip , 1f);
			notEnoughCoinsPanel.SetActive (false);
			print ("not enough coins closed");
		}

		// Acts only while the truck or car selection panel is active, with trucks checked first.
		// Example: 500 coins, price 300 at Truckindex 1 leaves 200 coins, sets "Truck1" to 1,
		// hides lockButton1 and swaps Buy for Play.
		if (btn_name == "Buy")
		{
			audio.PlayOneShot (Buttonaudiclip , 1f);
			print ("Buy Button should be active");

			if (TruckSelectionPanel.activeSelf)
			{
				if (PlayerPrefs.GetInt ("coins") >= TruckPrices [Truckindex])
				{
					PlayerPrefs.SetInt ("coins", (PlayerPrefs.GetInt ("coins") - TruckPrices [Truckindex]));
					PlayerPrefs.SetInt ("Truck" + Truckindex, 1);
					ScoreText.text = PlayerPrefs.GetInt ("coins").ToString ();
                    CarScoreText.text = PlayerPrefs.GetInt("coins").ToString();
                    if (PlayerPrefs.GetInt ("Truck1") == 1)
					{
						lockButton1.SetActive (false);
					}
					if (PlayerPrefs.GetInt ("Truck2") == 1)
					{
						lockButton2.SetActive (false);
					}
					playButtonTruck.SetActive (true);
					BuyButton.SetActive (false);
				}
				else if (PlayerPrefs.GetInt ("coins") < TruckPrices [Truckindex])
				{
					notEnoughCoinsPanel.SetActive (true);
					print ("not enough coins pannel");
				}
			}

            else if (CarSelectionPanel.activeSelf)
            {
                if (PlayerPrefs.GetInt("coins") >= CarPrices[Carindex])
                {
                    PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins") - CarPrices[Carindex]));
                    PlayerPrefs.SetInt("Car" + Carindex, 1);
                    ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
                    CarScoreText.text = PlayerPrefs.GetInt("coins").ToString();
                    if (PlayerPrefs.GetInt("Car1") == 1)
                    {
                        CarlockButton1.SetActive(false);
                    }
                    if (PlayerPrefs.GetInt("Car2") == 1)
                    {
                        CarlockButton2.SetActive(false);
                    }
                    playButtonCar.SetActive(true);
                    BuyButtonCar.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("coins") < CarPrices[Carindex])
                {
                    notEnoughCoinsPanel.SetActive(true);
                    print("not enough coins pannel");
                }
            }

        }

        if (btn_name == "rateUs")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
			print ("RateButton Pressed");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.impossible.tracks.stunts.simulator.games");

        }

		if (btn_name == "more")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
			print ("MoreButton Pressed");
			Application.OpenURL ("https://play.google.com/store/apps/details?id=Example+Studio");

		}
		// The saved value is inverted: 0 means sound on and 1 means off, matching the read in
		// Start.
		if (btn_name == "sound")
		{
			GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
			isSound = !isSound;
			if (isSound)
			{
				PlayerPrefs.SetInt ("sound", 0);
				soundBtn.GetComponent<Image> ().sprite = soundONOff [0];
				print ("sound on");
			}
			else
			{
				PlayerPrefs.SetInt ("sound", 1);
				soundBtn.GetComponent<Image> ().sprite = soundONOff [1];
				print ("sound off");
			}
			AudioListener.pause = !isSound;
		}
	}
	/// <summary>
	/// Stores the level in the static field before the scene load, keeps the loading panel up and
	/// shows an interstitial first.
	/// </summary>
	public void levelselection (int level)
	{
		currentlevel = level;
		GetComponent<AudioSource> ().PlayOneShot (Buttonaudiclip , 1f);
		LoadingScreenPanel.SetActive (true);

        AdsManager.Instance.ShowInterstitial();
		StartCoroutine ("loadLevel");
		print (currentlevel);
	}

	/// <summary>
	/// Requests scene build index 2, then hides the loading panel after 5 seconds of scaled time.
	/// </summary>
	public IEnumerator loadLevel()
	{
		Application.LoadLevel (2);
		yield return new WaitForSeconds (5);
		LoadingScreenPanel.SetActive (false);
	}

	/// <summary>
	/// Called to confirm a vehicle. It copies the browsing index into the static choice for the
	/// current mode and moves on to level selection.
	/// </summary>
	public void Truckselection ()
	{
        AdsManager.Instance.ShowBannerAtTop();
        if (currentmode == 1)
		{
			audio.PlayOneShot (Buttonaudiclip , 1f);
			currentTruck = Truckindex;
			LevelSelectionPanel.SetActive (true);
			TruckSelectionPanel.SetActive (false);
			print (currentTruck);
		}
		else if (currentmode == 2)
		{
			audio.PlayOneShot (Buttonaudiclip , 1f);
			currentCar = Carindex;
			LevelSelectionPanel.SetActive (true);
			CarSelectionPanel.SetActive (false);
			print (currentCar);
		}
	}

    /// <summary>
    /// Hides the loading panel 3 seconds after a mode button shows it.
    /// </summary>
    public IEnumerator modeloadingPanel()
    {
        yield return new WaitForSeconds(3f);
        LoadingScreenPanel.SetActive(false);

        
    }

	/// <summary>
	/// Works only while the selection panel for the current mode is active. The index wraps within
	/// 0..2: right from 2 gives 3 and resets to 0, and left from 0 gives -1 and becomes 2. Any
	/// other string only redraws the current slot.
	/// </summary>
	public void leftRight (string indx)
	{
        if (TruckSelectionPanel.activeSelf && currentmode == 1)
        {
            if (indx == "right")
            {
                audio.PlayOneShot(Buttonaudiclip, 1f);
                Truckindex++;
            }
            else if (indx == "left")
            {
                audio.PlayOneShot(Buttonaudiclip, 1f);
                Truckindex--;
            }

            if (Truckindex > 2)
            {
                Truckindex = 0;
            }
            else if (Truckindex < 0)
            {
                Truckindex = 2;
            }
            if (currentmode == 1)
            {
                // Every child is hidden before one is shown, so the Trucks children must be
                // ordered to match the indexes and prices.
                foreach (Transform item in Trucks.transform)
                {
                    item.gameObject.SetActive(false);
                }

                Trucks.transform.GetChild(Truckindex).gameObject.SetActive(true);

                // Shows Play for an owned truck and Buy otherwise, based on its "Truck" + index
                // key.
                if (PlayerPrefs.GetInt("Truck" + Truckindex) == 1)
                {
                    playButtonTruck.SetActive(true);
                    BuyButton.SetActive(false);
                }
                else
                {
                    BuyButton.SetActive(true);
                    playButtonTruck.SetActive(false);
                }
            }

        }

        else  if (CarSelectionPanel.activeSelf && currentmode == 2)
        {
            if (indx == "right")
            {
                audio.PlayOneShot(Buttonaudiclip, 1f);
                print("right index ");
                Carindex++;
            }
            else if (indx == "left")
            {
                audio.PlayOneShot(Buttonaudiclip, 1f);
                print("left index ");
                Carindex--;
            }

            // Same wraparound as the truck branch, which keeps Carindex valid for CarPrices and
            // the Cars children.
            if (Carindex > 2)
            {
                Carindex = 0;
            }
            else if (Carindex < 0)
            {
                Carindex = 2;
            }
            if (currentmode == 2)
            {
                foreach (Transform item in Cars.transform)
                {
                    item.gameObject.SetActive(false);
                }

                Cars.transform.GetChild(Carindex).gameObject.SetActive(true);

                // Shows Play for an owned car and Buy otherwise, based on its "Car" + index key.
                if (PlayerPrefs.GetInt("Car" + Carindex) == 1)
                {
                    playButtonCar.SetActive(true);
                    BuyButtonCar.SetActive(false);
                }
                else
                {
                    BuyButtonCar.SetActive(true);
                    playButtonCar.SetActive(false);
                }
            }
        }
    }
}
