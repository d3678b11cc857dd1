/*
 * Serves as the base for the game's tests: its constructor resets the engine, the game's static
 * fields and the console before each test, and its helpers read results through PlayerPrefs, the
 * active scene and GameObject.Find. All this state is static, so the tests cannot run side by
 * side.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh run of the game would: empty PlayerPrefs, a new GameManager, the static flags clear.
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        // GameManager.instance and IAPManager.m_StoreController are private statics, so they are
        // cleared by reflection.
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        CarSelection.bus_number = 0;
        Bus_9.StationPick = Bus_9.StationDrop = Bus_9.isParked = false;
        Passengers.passengersloaded = false;
        RewardedVideoAdTest.instance = new RewardedVideoAdTest();
        GMads.rewardValue = 0;
        // Debug.Log and print write to the console, so capturing it lets Printed see every ad line
        // of this test.
        Console.SetOut(output);
    }

    protected string Printed => output.ToString();
    protected static int Cash => PlayerPrefs.GetInt("Cash_Earned");
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string[] Visible(params string[] names) => names.Where(Shown).ToArray();
    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static void Load(string scene)
    {
        Scenes.Boot();
        Application.LoadLevel(scene);
        Scenes.Frames(1);
    }

    // From the truck selection: shows truck 1-3 with Next, presses Play and picks the level.
    protected static GamePlay_9 PlayLevel(int level, int truck = 1)
    {
        Scenes.Boot();
        // Truck 1 shows first, so truck 3 takes two Next presses.
        for (int i = 1; i < truck; i++) Find<CarSelection>().Btn_Next_Click();
        Find<CarSelection>().onbtnPlay();
        Scenes.Frames(1);
        Find<LevelSelectionN>().LoadLevel(level);
        Scenes.Frames(2);
        return Find<GamePlay_9>();
    }

    protected static void Contact(string message, string other)
    {
        // The other object is looked up by name first, and by tag if no active object has that
        // name; the truck is whichever Bus_9 is active.
        Scenes.Contact(Find<Bus_9>().gameObject, message, GameObject.Find(other) ?? GameObject.FindWithTag(other));
    }
}
