/*
 * Runs the passenger walk-offs at bus stops by polling the static Bus_9 flags each frame while
 * first is set. When the bus is parked at the pick station, man1 to man3 get their TraficAI
 * enabled and animations played, and passengersloaded is raised. When it is parked at the drop
 * station, a coroutine places man4 to man6 at the GameManager drop point one second apart and then
 * completes the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Passengers : MonoBehaviour
{
    public GameObject man1;
    public GameObject man2;
    public GameObject man3;
    public GameObject man4;
    public GameObject man5;
    public GameObject man6;
    public static bool passengersloaded = false;
    public Vector3 getParkedPosition;
    public GameObject bus;
    public bool first = true;

    // Start is called before the first frame update
    void Start()
    {
        // Statics outlive the scene, so these flags are cleared here or values from a previous
        // level would trigger a pick or drop at once.
        passengersloaded = false;
        Bus_9.StationPick = false;
        Bus_9.StationDrop = false;
        Bus_9.isParked = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Both events share this flag; the bus sets it again when it enters the drop station.
        if(first)
        {
            // Pick is tested first, so if StationPick and StationDrop are both true while parked,
            // pick wins that frame.
            if (Bus_9.isParked && Bus_9.StationPick)
            {

                movePassengersforpick();
            }
            else if (Bus_9.isParked && Bus_9.StationDrop)
            {
                print("123345677788");
                StartCoroutine(dropPassengersOneByOne());
                // Cleared in the same frame the coroutine starts, so later frames do not start it
                // again.
                first = false;
            }
        }

    }



    void movePassengersforpick()
    {
        print("in movepassengers");
        man1.GetComponent<TraficAI>().enabled = true;
        man1.GetComponent<Animation>().Play();
        man2.GetComponent<TraficAI>().enabled = true;
        man2.GetComponent<Animation>().Play();
        man3.GetComponent<TraficAI>().enabled = true;
        man3.GetComponent<Animation>().Play();
        // Static, so every instance sees it; Start resets it for each level.
        passengersloaded = true;
        // Clearing StationPick and isParked stops the pick branch from matching on the next frame.
        Bus_9.StationPick = false;
        
        Bus_9.isParked = false;
        print("in move passengers for pick "+Bus_9.isParked);
        first = false;
    }

    void movePassengersfordrop()
    {
        print("in movepassengersfordrop");
        man4.transform.position = GameManager.Instance.BusDropPoint;
        man5.transform.position = GameManager.Instance.BusDropPoint;
        man6.transform.position = GameManager.Instance.BusDropPoint;
        man4.GetComponent<TraficAI>().enabled = true;
        man4.GetComponent<Animation>().Play();
        man5.GetComponent<TraficAI>().enabled = true;
        man5.GetComponent<Animation>().Play();
        man6.GetComponent<TraficAI>().enabled = true;
        man6.GetComponent<Animation>().Play();
    }

    IEnumerator dropPassengersOneByOne()
    {
        print("in coroutine for moving drop passengers");
        man4.transform.position  = GameManager.Instance.BusDropPoint;
        print("main1 position: "+man1.transform.position);
        man4.SetActive(true);
        man4.GetComponent<TraficAI>().enabled = true;
        man4.GetComponent<Animation>().Play();
        // With two one-second waits, man6 appears about two seconds after man4.
        yield return new WaitForSeconds(1f);
        man5.transform.position = GameManager.Instance.BusDropPoint;
        print("main1 position: " + man1.transform.position);
        man5.SetActive(true);
        man5.GetComponent<TraficAI>().enabled = true;
        man5.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(1f);
        man6.transform.position = GameManager.Instance.BusDropPoint;
        print("main1 position: " + man1.transform.position);
        man6.SetActive(true);
        man6.GetComponent<TraficAI>().enabled = true;
        man6.GetComponent<Animation>().Play();
        Bus_9.isParked = false;
        first = false;
        // Called right after man6 is released, without waiting for the walk to finish.
        FindObjectOfType<GamePlay_9>().levelComplete();
    }
}
