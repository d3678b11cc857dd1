// The host's part, what the editor's scenes would hold: the build's scene list and, as each scene loads, the
// objects with the names, tags, components and fields that the scripts look up. Tests build their scenes here too.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Build indices: 0 is CarSelection, so Boot starts there, 1 MainMenu, 2 LevelSelection, then
    /// Level1 to Level10 at 3 to 12, so level n sits at index n + 2.
    /// </summary>
    public static readonly string[] build = new[] { "CarSelection", "MainMenu", "LevelSelection" }
        .Concat(Enumerable.Range(1, 10).Select(n => "Level" + n)).ToArray();

    static Scenes()
    {
        // Registered once, when Scenes is first used; it runs while Player.loading is set, so
        // nothing built here gets Awake until the whole scene exists. Any scene not named here is
        // taken as a level, so all ten levels share one layout.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "CarSelection") CarSelectionScene();
            else if (scene.name == "MainMenu") MainMenuScene();
            else if (scene.name == "LevelSelection") LevelSelectionScene();
            else LevelScene();
        };
    }

    // Starts the build at its first scene and runs that scene's first frame.
    public static void Boot()
    {
        Player.Boot(build);
        Frames(1);
    }

    // Time passes a second a frame.
    public static void Frames(int count)
    {
        // Each Player.Frame(1) adds one second times Time.timeScale to Time.time, so with a
        // timeScale of 0 no time passes at all.
        for (int i = 0; i < count; i++) Player.Frame(1);
    }

    // A contact as physics would deliver it to the truck: "OnTriggerEnter", "OnTriggerExit" or "OnCollisionEnter".
    public static void Contact(GameObject truck, string message, GameObject other)
    {
        // A trigger hands over the other object's Collider, which is null if it has none; a
        // collision hands over a Collision wrapping the object itself.
        truck.SendMessage(message, message == "OnCollisionEnter" ? new Collision { gameObject = other } : (object)other.GetComponent<Collider>());
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the root.
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static void CarSelectionScene()
    {
        // Prefabs is inactive, so everything under it is out of reach of GameObject.Find and gets
        // no Awake while there; the scripts reach it only through their fields.
        var prefabs = Make("Prefabs", null, false);
        var car = Make("CarSelection").AddComponent<CarSelection>();
        car.Trucks = Make("Trucks");
        for (int i = 1; i <= 3; i++) Make("Truck" + i, car.Trucks);
        car.btn_Play = Make("btn_Play");
        car.btn_buy = Make("btn_buy");
        car.Lock = Make("Lock");
        car.CashEarnedText = Make("CashEarnedText");
        car.CashEarnedText.AddComponent<Text>();
        car.messgae_image = Make("messgae_image", null, false);
        car.RateImage1 = Make("RateImage1");
        car.RateImage2 = Make("RateImage2");
        car.carEnv = Make("carEnv", prefabs);
        car.RVRPanel = Make("RVRPanel", null, false);
        car.RVInformationPanel = Make("RVInformationPanel", null, false);
        // Reached only by its name; its Image starts switched off.
        Make("Truck_Damage").AddComponent<Image>().enabled = false;
    }

    static void LevelSelectionScene()
    {
        var select = Make("LevelSelection").AddComponent<LevelSelectionN>();
        select.loading = Make("loading", null, false);
        // Locks and buttons exist for levels 2-10 only; level 1 has none.
        for (int n = 2; n <= 10; n++)
        {
            Make("Lock" + n);
            Make("Btn" + n).AddComponent<Button>().interactable = false;
        }
    }

    static void LevelScene()
    {
        // Each level gets a fresh Prefabs holder, since loading a scene destroys every object of
        // the scene before.
        var prefabs = Make("Prefabs", null, false);
        var env = Make("Environment", prefabs);
        Make("PickUpStation", env).AddComponent<Collider>();
        var drop = Make("DropStation", env);
        drop.tag = "dropstation";
        drop.AddComponent<Collider>();
        Make("Out_Point", env).transform.position = new Vector3(40, 0, 12);
        var people = Make("Passengers", env).AddComponent<Passengers>();
        // man1 to man3 start active, and man4 to man6 start inactive.
        var men = Enumerable.Range(1, 6).Select(n => Make("man" + n, people.gameObject, n <= 3)).ToArray();
        foreach (GameObject man in men)
        {
            man.tag = "passenger";
            man.AddComponent<Collider>();
            man.AddComponent<TraficAI>().enabled = false;
            man.AddComponent<Animation>();
        }
        people.man1 = men[0]; people.man2 = men[1]; people.man3 = men[2];
        people.man4 = men[3]; people.man5 = men[4]; people.man6 = men[5];

        var game = Make("GamePlay").AddComponent<GamePlay_9>();
        game.Environment = env;
        game.Panel_complete = Make("Panel_complete", null, false);
        game.Panel_fail = Make("Panel_fail", null, false);
        game.Panel_pause = Make("Panel_pause", null, false);
        game.objective = Make("objective");
        game.fuelImage = Make("fuelImage");
        game.fuelImage.AddComponent<Image>();
        game.timeImage = Make("timeImage");
        game.timeImage.AddComponent<Image>();
        game.CarCamera = Make("CarCamera");
        game.CarCamera.AddComponent<RCC_Camera>();
        game.Trucks = Make("Trucks");
        for (int i = 1; i <= 3; i++)
        {
            // All trucks start inactive; each Bus_9 holds its own truck and the GamePlay object.
            var truck = Make("Truck" + i, game.Trucks, false);
            truck.AddComponent<Rigidbody>();
            var bus = truck.AddComponent<Bus_9>();
            bus.bus = truck;
            bus.gameplay = game.gameObject;
        }
        Make("carStartPos").transform.position = new Vector3(0, 0, -20);
    }

    static void MainMenuScene()
    {
        var menu = Make("MainMenu");
        menu.tag = "mainmenu";
        var script = menu.AddComponent<MainMenuScript>();
        script.AdsPurchasedPanel = Make("AdsPurchasedPanel", null, false);
        script.AdsNotPurchasedPanel = Make("AdsNotPurchasedPanel", null, false);
        Make("IAPManager").AddComponent<IAPManager>();
    }
}
