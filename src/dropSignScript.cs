using UnityEngine;

/// <summary>
/// Holds the values y and time. It has no behaviour of its own.
/// </summary>
public class dropSignScript : MonoBehaviour {
    public float y;
    public float time;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
