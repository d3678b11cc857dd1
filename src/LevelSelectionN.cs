/*
 * Builds the level menu from saved progress and loads the chosen level. A stored 1 under "Level2"
 * to "Level10" keeps that level locked; any other value hides its lock and enables its button. The
 * chosen number goes into GameManager before the scene with that number loads.
 */
using UnityEngine;

public class LevelSelectionN : MonoBehaviour {

    public GameObject loading;
    // Use this for initialization
    void Start () {
        setLevelSelectionCanvas();
        AdsManagerLandelio.instance.HideBanner();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setLevelSelectionCanvas()
	{
        for(int i = 2; i <=10; i++)
        {
            if (PlayerPrefs.GetInt("Level" + i) == 1)
            {
                continue;
            }
            else
            {
                // GameObject.Find only returns active objects, so each Lock and Btn object must be
                // active when this runs.
                GameObject.Find("Lock" + i).SetActive(false);
                print(i);
                GameObject.Find("Btn" + i).GetComponent<UnityEngine.UI.Button>().interactable = true;
                continue;

            }
        }
       
    }

    public void onbtnBackScene()
    {
        Application.LoadLevel("CarSelection");
        AdManagerNew.BackButton();
    }
    public void LoadLevel(int level)
    {
        AdManagerNew.DestroynativeBannerMainMenu();
        print("selected level is: " + level);
        // Stored first so the level scene can read the number from GameManager after loading.
        GameManager.Instance.selected_Level = level;
        loading.SetActive(true);
        print("Selected level" + GameManager.Instance.selected_Level);
        Application.LoadLevel("Level" + GameManager.Instance.selected_Level);
    }


}
