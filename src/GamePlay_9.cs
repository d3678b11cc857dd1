/*
 * Runs one level: it turns on the chosen truck, points the follow camera at it, and counts down
 * time and fuel. Update turns gameStop into Time.timeScale, so every panel that sets gameStop also
 * pauses physics and scaled waits. The timers start only from onOkBtn. Completion, failure, pause
 * and scene changes are button or script callbacks that set the flag and show panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay_9 : MonoBehaviour {

    public GameObject Panel_complete;
    public GameObject Panel_fail;
    public GameObject Panel_pause;
    public GameObject cash;
    public GameObject fuelImage;
    public GameObject timeImage;
    public GameObject CarCamera;
    public GameObject Trucks; 
    public GameObject parkingImage;
    public GameObject Environment;
    public GameObject objective;

    
	

	public bool gameStop;
	public float gameTime = 60;
	public  float current_time;

	void Awake()
	{
        Instantiate(Environment);
    }

    // Use this for initialization
    void Start () {
        current_time = gameTime;
        // The saved index from car selection is used directly as the child index under Trucks.
        Trucks.transform.GetChild(GameManager.Instance.selected_Truck).gameObject.SetActive(true);
        // From level 2 on the game starts paused until onOkBtn clears gameStop; level 1 starts
        // running, but the timers still wait for onOkBtn.
        if (GameManager.Instance.selected_Level > 1) {
			print (GameManager.Instance.selected_Level);
			print (GameManager.Instance.selected_Truck);
			gameStop = true;
            print("GameManager Level: " + GameManager.Instance.selected_Level);
            print ("GameManager truck: " + GameManager.Instance.selected_Truck);
		}

        CarCamera.transform.GetComponent<RCC_Camera>().playerCar = Trucks.transform.GetChild(GameManager.Instance.selected_Truck).gameObject.transform;
    }
	
	// Update is called once per frame
	void Update () {
        
        if (gameStop)
        {
            // WaitForSeconds uses scaled time, so a zero timeScale also pauses the time and fuel
            // coroutines.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
       

        // Example: 30 seconds left of 60 gives a fill of 0.5.
        float timeImageFill = current_time / gameTime;
        timeImage.GetComponent<Image>().fillAmount = timeImageFill;

    }
	/// <summary>
	/// Each pass takes one second off and then restarts itself after a one-second wait. From 60 the
	/// count reaches 0 after 60 passes, and the next pass calls levelFail.
	/// </summary>
	IEnumerator checkGameTime()
	{
		if (current_time > 0) {
			current_time--;
			yield return new WaitForSeconds (1);
			StartCoroutine(checkGameTime());
		} else {
			levelFail ();
		}
	}

	public void onOkBtn()
	{
		gameStop = false;
        objective.SetActive(false);
		StartCoroutine (checkGameTime ());
		StartCoroutine (reduceFuel());
	}
	public void Exit(){
		Application.Quit ();
	}

	public void levelFail(){

        Panel_fail.SetActive (true);
		
		gameStop = true;
	}


   public void levelComplete(){
        print("in level complete func");

        Panel_complete.SetActive (true);
        // Writing 0 under "Level" plus the next number unlocks that button in LevelSelectionN.
        // Completing level 3 writes "Level4".
        PlayerPrefs.SetInt("Level" + (GameManager.Instance.selected_Level + 1), 0);
        PlayerPrefs.SetInt("Cash_Earned", PlayerPrefs.GetInt("Cash_Earned") + 200);
        gameStop = true;
	}

	public void onPauseClick()
	{
		Panel_pause.SetActive (true);

		gameStop = true;
	}
	public void Resume()
	{
		gameStop = false;
		Panel_pause.SetActive (false);
	}

	public void home(){
        gameStop = false;
		Application.LoadLevel ("MainMenu");
	}
	public void ReStart()
	{
        gameStop = false;
        Application.LoadLevel ("LevelSelection");
	}

    public void addCash()
    {
        PlayerPrefs.SetInt("Cash_Earned", PlayerPrefs.GetInt("Cash_Earned") + 50);
    }

    public void reSpawn()
    {
        // The truck is found by its object name, which goes with the selected index: 0 is
        // "Truck1", 1 is "Truck2" and 2 is "Truck3".
        int truck_no = GameManager.Instance.selected_Truck;
        if(truck_no == 0)
        {
            GameObject.Find("Truck1").gameObject.transform.position = GameObject.Find("carStartPos").gameObject.transform.position;
        }
        if (truck_no == 1)
        {
            GameObject.Find("Truck2").gameObject.transform.position = GameObject.Find("carStartPos").gameObject.transform.position;
        }
        if (truck_no == 2)
        {
            GameObject.Find("Truck3").gameObject.transform.position = GameObject.Find("carStartPos").gameObject.transform.position;
        }
    }

    /// <summary>
    /// Every 20 seconds the fuel bar loses 0.05 below level 5 and 0.15 from level 5 on. At 0.15 the
    /// seventh cut takes 0.1 below zero, the bar shows 0, and the next pass fails the level, about
    /// 140 seconds after start.
    /// </summary>
    public IEnumerator reduceFuel()
    {
        if(fuelImage.GetComponent<Image>().fillAmount > 0)
        {
            yield return new WaitForSeconds(20);
            if(GameManager.Instance.selected_Level < 5)
            {
                fuelImage.GetComponent<Image>().fillAmount = fuelImage.GetComponent<Image>().fillAmount - 0.05f;
            }
            else
            {
                fuelImage.GetComponent<Image>().fillAmount = fuelImage.GetComponent<Image>().fillAmount - 0.15f;
            }
            StartCoroutine(reduceFuel());
        }
        else
        {
            Panel_fail.SetActive(true);
            gameStop = true;
        }
    }
}
