/*
 * Lets a bus park at pick-up and drop stations by trigger contact. Entering a station sets the
 * matching static flag and starts a two-second timer; if the bus is still inside when it ends,
 * isParked turns true and Update then keeps the bus Rigidbody kinematic. Leaving any trigger stops
 * the pending timer, and leaving after a pick-up visit without being parked or loaded calls the
 * level-fail path on GamePlay_9. The static flags are shared with other scripts through the class
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bus_9 : MonoBehaviour
{
    public static bool StationPick;
    public static bool StationDrop;
    public GameObject Buses;
    public GameObject gameplay;
    public GameObject bus;

    /// <summary>
    /// Static, so its value is shared by every instance and outlives this object; Update reads it
    /// every frame to freeze or release the bus body.
    /// </summary>
    public static bool isParked = false;

    private Coroutine parkedRoutine;

    void Start()
    {
    }
    void Update()
    {
       

        if (isParked)
        {

            print("update: " + isParked);

            bus.GetComponent<Rigidbody>().isKinematic = true;
        }
        else if (!isParked)
        {
            bus.GetComponent<Rigidbody>().isKinematic = false;
        }

        print("kinematic: " + bus.GetComponent<Rigidbody>().isKinematic);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("PickUpStation"))
        {
            print("in pick up");
            StationPick = true;
			// Only the last started routine is kept, so OnTriggerExit can stop the timer that is
			// still running.
			parkedRoutine = StartCoroutine (checkParkedTime());
				
				}
        else if (other.gameObject.tag.Equals("dropstation"))
        {
            print("in drop station");
            StationDrop = true;
			parkedRoutine = StartCoroutine (checkParkedTime());
			FindObjectOfType<Passengers>().first = true;
        }
        else if (other.gameObject.tag.Equals("passenger"))
        {

            print("bus is triggering with passengers");
            other.gameObject.SetActive(false);
        }
		
    }
	IEnumerator checkParkedTime()
	{
        print("coroutine is started");
        // The flag is set only if the bus stays two seconds without leaving the trigger, since
        // OnTriggerExit stops this routine.
        yield return new WaitForSeconds (2);
		isParked = true;
        print("station drop " + StationDrop);
        print("station drop  isparked " + isParked);
		if (StationDrop == true) {
			// Stores the world position of the object named "Out_Point" in the shared GameManager
			// so other scenes or scripts can read it.
			GameManager.Instance.BusDropPoint = GameObject.Find ("Out_Point").gameObject.transform.position;
		}
	}

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("PickUpStation"))
        {
            print("pick station trigger exit");
        }
        else if (other.gameObject.name.Equals("dropstation"))
        {
            print("drop station trigger exit");
        }
        if (parkedRoutine != null)
        {
            StopCoroutine(parkedRoutine);
            parkedRoutine = null;
        }
        // Fails the level only after a pick-up station was entered, the bus left before two
        // seconds passed, and passengers were not loaded.
        if (isParked == false && Passengers.passengersloaded == false && StationPick == true)
        {
            print("level fail");
            gameplay.GetComponent<GamePlay_9>().levelFail();
        }
    }
}
