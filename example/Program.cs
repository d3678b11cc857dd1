// The start: plays one round as a player would, from a saved game with trucks 2 and 3 and levels 2-10 locked.
// A button press is a call of the handler the scene's button calls; a contact is a SendMessage; time passes by frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Objects whose presence Step reports; GameObject.Find skips inactive objects, so the list
    /// names only what is active at that moment.
    /// </summary>
    static readonly string[] watched = { "Truck1", "Truck2", "Truck3", "Lock", "btn_buy", "btn_Play", "messgae_image",
        "objective", "man4", "man5", "man6", "Panel_complete", "Panel_fail", "AdsPurchasedPanel", "AdsNotPurchasedPanel" };

    /// <summary>
    /// Runs one action, then prints the state after it; a level counts as open when its LevelN key
    /// is anything but 1, so with levels 2-10 set to 1 only level 1 is listed.
    /// </summary>
    static void Step(string what, Action act)
    {
        Console.WriteLine("> " + what);
        act();
        Console.WriteLine("= scene " + SceneManager.GetActiveScene().name + ", cash " + PlayerPrefs.GetInt("Cash_Earned")
            + ", open levels 1" + string.Concat(Enumerable.Range(2, 9).Where(n => PlayerPrefs.GetInt("Level" + n) != 1).Select(n => " " + n))
            + (Passengers.passengersloaded ? ", passengers on board" : "") + ", shown:" + string.Concat(watched.Where(name => GameObject.Find(name) != null).Select(name => " " + name)));
    }

    static void Main()
    {
        PlayerPrefs.SetInt("Truck2", 1);
        PlayerPrefs.SetInt("Truck3", 1);
        for (int n = 2; n <= 10; n++) PlayerPrefs.SetInt("Level" + n, 1);
        PlayerPrefs.SetInt("Cash_Earned", 2500);
        // Application.Quit only raises this event, so the last step prints this line before its
        // own state line.
        Application.quitting += () => Console.WriteLine("= the game has quit");

        Step("start", Scenes.Boot);
        var car = UnityEngine.Object.FindObjectOfType<CarSelection>();
        // Two Next presses go from truck 1 to truck 3.
        Step("next truck", car.Btn_Next_Click);
        Step("next truck", car.Btn_Next_Click);
        // 2500 is short of truck 3's price of 3000, so the message appears, and OK closes it
        // again.
        Step("buy truck 3", car.buyCar);
        Step("OK", car.ok_btn);
        Step("back a truck", car.Btn_Back_Click);
        // Truck 2 costs 2000, so cash should fall from 2500 to 500.
        Step("buy truck 2", car.buyCar);
        Step("play", () => { car.onbtnPlay(); Scenes.Frames(1); });
        Step("level 1", () => { UnityEngine.Object.FindObjectOfType<LevelSelectionN>().LoadLevel(1); Scenes.Frames(2); });
        var game = UnityEngine.Object.FindObjectOfType<GamePlay_9>();
        // Find reaches only the active truck, and truck 2 is the one chosen in the showroom.
        var truck = GameObject.Find("Truck2");
        Step("OK the objective", game.onOkBtn);
        // Four frames are four seconds, more than the 2 seconds of parking.
        Step("park 2 s at the pick-up", () => { Scenes.Contact(truck, "OnTriggerEnter", GameObject.Find("PickUpStation")); Scenes.Frames(4); });
        Step("passengers board, drive off", () =>
        {
            foreach (string man in new[] { "man1", "man2", "man3" }) Scenes.Contact(truck, "OnTriggerEnter", GameObject.Find(man));
            Scenes.Contact(truck, "OnTriggerExit", GameObject.Find("PickUpStation"));
            Scenes.Frames(3);
        });
        Step("park 2 s at the drop station", () => { Scenes.Contact(truck, "OnTriggerEnter", GameObject.FindWithTag("dropstation")); Scenes.Frames(5); });
        Step("home", game.home);
        // A frame first, so that the main menu's behaviours get Start before the purchase is asked
        // for; the store then answers by declining.
        Step("remove ads", () => { Scenes.Frames(1); IAPManager.instance.BuyNoAd(); });
        Step("exit", Application.Quit);
    }
}
