/*
 * Holds cross-scene state in a plain class with a lazily created single instance. A static field
 * is not tied to any scene, so values such as the chosen truck and level remain available after
 * each scene load.
 */
using UnityEngine;

public class GameManager {


  public bool car_park;
    public GameObject car;
    public int selected_Car = 1;
    private static GameManager instance;
    public int selected_Level;
    public int selected_Controll;
    public Vector3 truck_position;
    public Vector3 BusDropPoint;
    public int selected_Truck;
    public int AdsCount;
    public int AdLimit;
    public int VideoAds_Count;

    /// <summary>
    /// Private, so the Instance property is the only way to get an object.
    /// </summary>
    GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

}
