// Stand-ins for outside code the scripts use: RCC_Camera (the vehicle camera, which follows playerCar), TraficAI
// (the walking AI that a passenger enables) and PlayerPrefsX (bools kept in PlayerPrefs as 1 or 0).
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class TraficAI : MonoBehaviour { }

public static class PlayerPrefsX
{
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
}
