/*
 * Runs the vehicle choice screen. It shows one of three trucks chosen by the static bus_number,
 * checks saved lock flags and cash, and hands the choice to the shared GameManager before loading
 * the level list. Buy, back and next buttons change bus_number or saved data and then call
 * setScene to redraw. It also shows a damage flash on collisions and drives rewarded-video panels
 * that add cash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen index survives scene reloads; it stays within 0 to 2 because the back
    /// and next handlers wrap it.
    /// </summary>
    public static int bus_number = 0;
	public GameObject RVInformationPanel;
	public GameObject RVRPanel;
    public static int selected_Car;
    public GameObject Trucks;
    public GameObject btn_Play;
    public GameObject gameplay;
    public GameObject btn_buy;
    public GameObject Lock;
  public GameObject CashEarnedText;
    public GameObject messgae_image;
    public GameObject RateImage1;
    public GameObject RateImage2;
    public GameObject carEnv;



    public bool first = true;

    /// <summary>
    /// Starts at full and drops by 0.1 per non-luggage collision, so ten such hits take it from 1
    /// to 0.
    /// </summary>
    float health = 1;

    private void Awake()
    {
        Instantiate(carEnv);
        if (first)
        {
            // Saves the first truck's start position so setPositionOfBuses can put all three
            // trucks on the same spot each redraw.
            GameManager.Instance.truck_position = Trucks.transform.GetChild(0).gameObject.transform.position;
            print(GameManager.Instance.truck_position.x + " " + GameManager.Instance.truck_position.y + " " + GameManager.Instance.truck_position.z);
            first = false;
        }
        


    }

    // Use this for initialization
    void Start()
    {
        gameplay = GameObject.Find("GamePlay");
        setScene();

        RewardedVideoAdTest.instance.LoadRewardedVideo();
        

    }

    // Update is called once per frame
    void Update()
    {
        // Reads cash every frame, so changes from purchases or rewards show without a separate
        // refresh call.
        CashEarnedText.GetComponent<Text>().text = PlayerPrefs.GetInt("Cash_Earned") + "";
        Debug.Log(PlayerPrefs.GetInt("Cash_Earned"));

    }
    public void setPositionOfBuses()
    {
        print(GameManager.Instance.truck_position.x + " " + GameManager.Instance.truck_position.y + " " + GameManager.Instance.truck_position.z );
        print("setting positios");
        Trucks.transform.GetChild(0).gameObject.transform.position = GameManager.Instance.truck_position;
        Trucks.transform.GetChild(1).gameObject.transform.position = GameManager.Instance.truck_position;
        Trucks.transform.GetChild(2).gameObject.transform.position = GameManager.Instance.truck_position;
    }

    void setScene()
    {
        CashEarnedText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("Cash_Earned");
        // Everything is hidden first, so the switch below only has to turn on the parts for the
        // chosen truck.
        AllBusesOff();
        setPositionOfBuses();
        AllRateImagesOff();
        btn_Play.SetActive(false);

        // Index 0 is always playable. For 1 and 2, a saved "Truck2" or "Truck3" value of 1 marks
        // the truck locked and shows Lock and the buy button; any other value selects it. When a
        // truck is locked, selected_Car keeps its old value.
        switch (bus_number)
        {
            case 0:
                print(bus_number);
                btn_buy.SetActive(false);
                Trucks.transform.GetChild(0).gameObject.SetActive(true);
                Lock.SetActive(false);
                selected_Car = 0; 
                GameManager.Instance.selected_Car = 0;
                btn_Play.SetActive(true);

                print("in switch 0" + bus_number);
                break;

            case 1:
                print(bus_number);
                Trucks.transform.GetChild(1).gameObject.SetActive(true);
                print("db truck2: " + PlayerPrefs.GetInt("Truck2"));

                if (PlayerPrefs.GetInt("Truck2") ==  1)
                {
                    Lock.SetActive(true);
                    btn_buy.SetActive(true);
                    btn_Play.SetActive(false);
                    // RateImage1 goes with index 1 and RateImage2 with index 2 in both branches.
                    RateImage2.SetActive(false);
                    RateImage1.SetActive(true);
                }
                else
                {
                    GameManager.Instance.selected_Car = 1;
                    selected_Car = 1;
                    btn_Play.SetActive(true);
                    btn_buy.SetActive(false);
                    Lock.SetActive(false);
                    RateImage1.SetActive(true);
                    RateImage2.SetActive(false);
                }
                print("in switch 1" + bus_number);
                break;

            case 2:
                print(bus_number);
                Trucks.transform.GetChild(2).gameObject.SetActive(true);

                print("db b3" + PlayerPrefs.GetInt("Truck3"));
                if (PlayerPrefs.GetInt("Truck3") == 1)
                {
                    print("helloworld");
                    Lock.SetActive(true);
                    btn_buy.SetActive(true);
                    btn_Play.SetActive(false);
                    RateImage1.SetActive(false);
                    RateImage2.SetActive(true);
                }
                else
                {
                    btn_buy.SetActive(false);
                    GameManager.Instance.selected_Car = 2;
                    selected_Car = 2;
                    btn_Play.SetActive(true);
                    Lock.SetActive(false);
                    RateImage1.SetActive(false);
                    RateImage2.SetActive(true);
                }



                print("in switch 2" + bus_number);
                break;
        }
    }
    void AllBusesOff()
    {
        print("in buses off function");
        // Loops over every child, so extra trucks under Trucks are hidden as well.
        for (int i=0; i < Trucks.transform.childCount; i++)
        {
            Trucks.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    void AllRateImagesOff()
    {
        RateImage1.SetActive(false);
        RateImage2.SetActive(false);
    }

    public void onbtnPlay()
    {
        print("in btn play function");
        if (PlayerPrefsX.GetBool("removeAds"))
        {
            AdManager.Ads();
        }
        
            // GamePlay_9 uses this value as the child index of the truck to turn on in the level
            // scene.
            GameManager.Instance.selected_Truck = bus_number;
        
        Application.LoadLevel("LevelSelection");


    }
    public void onbtnBackScene()
    {
        Application.LoadLevel("MainMenu");
    }

    public void Btn_Back_Click()
    {
        // Moving back from 0 gives -1, which wraps to 2; Btn_Next_Click likewise wraps 3 to 0.
        bus_number--;
        print("in btn back click " + bus_number);
        if (bus_number < 0)
        {
            bus_number = 2;
        }

        setScene();
    }


    public void Btn_Next_Click()
    {
        bus_number++;
        print("In btn next click " + bus_number);
        if (bus_number > 2)
        {
            bus_number = 0;
        }

        setScene();
    }
    /// <summary>
    /// Price is 2000 for index 1 and 3000 for index 2. With 2500 cash, buying index 1 leaves 500,
    /// stores "Truck2" as 0 to unlock it, and redraws. Index 0 matches no branch, so nothing
    /// happens.
    /// </summary>
    public void buyCar()
    {
        print("in btn buy");
        print("selected car is: " + bus_number);
        if (bus_number == 1 && PlayerPrefs.GetInt("Cash_Earned") < 2000)
        {
            print("dont have enouygh cash to buy this car");
            messgae_image.SetActive(true);
        }
        else if (bus_number == 1 && PlayerPrefs.GetInt("Cash_Earned") >= 2000)
        {
            PlayerPrefs.SetInt("Cash_Earned", PlayerPrefs.GetInt("Cash_Earned") - 2000);
            PlayerPrefs.SetInt("Truck2", 0);
            Lock.SetActive(false);
            RateImage1.SetActive(false);
            setScene();
        }
        else if (bus_number == 2 && PlayerPrefs.GetInt("Cash_Earned") < 3000)
        {
            print("dont have enouygh cash to buy this car");
            messgae_image.SetActive(true);
        }
        else if (bus_number == 2 && PlayerPrefs.GetInt("Cash_Earned") >= 3000)
        {
            PlayerPrefs.SetInt("Cash_Earned", PlayerPrefs.GetInt("Cash_Earned") - 3000);
            PlayerPrefs.SetInt("Truck3", 0);
            Lock.SetActive(false);
            RateImage2.SetActive(false);
            setScene();
        }

    }
    public void ok_btn()
    {
        messgae_image.SetActive(false);
    }
    /// <summary>
    /// Any collision not tagged "Luggage" costs health and turns the "Truck_Damage" image on for
    /// one second.
    /// </summary>
    void OnCollisionEnter(Collision obj)
    {
        print("OnCollionEnter");
        if(!obj.gameObject.tag.Equals("Luggage"))
        {
            health = health - 0.1f;
            GameObject.Find("Truck_Damage").GetComponent<Image>().enabled = true;
            StartCoroutine(Truck_Damage_Off());
        }
    }

    IEnumerator Truck_Damage_Off()
    {
        yield return new WaitForSeconds(1);
        GameObject.Find("Truck_Damage").GetComponent<Image>().enabled = false;
    }

	/// <summary>
	/// Each panel toggle also asks for a new rewarded video, so an ad is more likely to be ready
	/// when the reward buttons are used.
	/// </summary>
	public void ShowRVRPanel()
	{
		RVRPanel.SetActive (true);
		RewardedVideoAdTest.instance.LoadRewardedVideo ();

	}
	public void ShowRVRPanelBack()
	{
		RVRPanel.SetActive (false);
		RewardedVideoAdTest.instance.LoadRewardedVideo ();

	}

	public void ShowRVInformationPanel()
	{
		RVInformationPanel.SetActive (true);
		RewardedVideoAdTest.instance.LoadRewardedVideo ();

	}

	public void ShowRVInformationPanelBack()
	{
		RVInformationPanel.SetActive (false);
		RewardedVideoAdTest.instance.LoadRewardedVideo ();

	}

	public void RVR_GiveGOLD()
	{
		if(RewardedVideoAdTest.instance.isLoaded)
		{
			// Sets the reward value before showing the video. isLoaded is then cleared so a second
			// tap falls to the information panel until the flag is set again.
			GMads.rewardValue = 1;
			RewardedVideoAdTest.instance.ShowRewardedVideo();
			RewardedVideoAdTest.instance.LoadRewardedVideo();
			RewardedVideoAdTest.instance.isLoaded = false;
		}
		else
		{
			Debug.Log ("Video not available");
			RVInformationPanel.SetActive (true);
		}
	}
	public void GiveRewardLevel()
	{
		// This checks isADLoaded, not isLoaded. On success it adds 1000 cash, clears the flag and
		// reloads the current scene so setScene redraws.
		if (RewardedVideoAdTest.instance.isADLoaded)
		{
			PlayerPrefs.SetInt ("Cash_Earned", PlayerPrefs.GetInt ("Cash_Earned") + 1000);
			RewardedVideoAdTest.instance.isADLoaded = false;
            Application.LoadLevel(Application.loadedLevel);

        }
		else
		{
			RVInformationPanel.SetActive (true);
        }
    }
}
