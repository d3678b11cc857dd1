/*
 * Drives the game's level scenes through the GameTest helpers and checks level unlocking and
 * loading, the objective pause, passenger pick-up and drop-off, the countdown timer, fuel drain,
 * pausing, cash and the level menus. Each test loads a scene or plays a level, steps frames with
 * Scenes.Frames, and sends trigger messages to named objects with Contact. It then reads back
 * which objects are shown, the timer, Time.timeScale, PlayerPrefs and the loaded scene. The timing
 * assertions expect each stepped frame to count as one second of game time, as when 60 falls to 57
 * after three frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Reads the fill of a named UI Image, because the timer and fuel bars show their state only
    /// through fillAmount.
    /// </summary>
    static float Fill(string image) => GameObject.Find(image).GetComponent<Image>().fillAmount;

    [Fact]
    public void Level_selection_opens_each_level_not_marked_locked_and_loads_the_chosen_one()
    {
        // A stored 1 under LevelN marks level N locked. Levels 3 to 10 get it and level 2 stays
        // unset, so Btn2 stays interactable and Lock2 stays hidden.
        for (int n = 3; n <= 10; n++) PlayerPrefs.SetInt("Level" + n, 1);
        Load("LevelSelection");
        Assert.Contains("ad: banner hidden", Printed);
        Assert.Equal(new[] { "Lock3", "Lock10" }, Visible("Lock2", "Lock3", "Lock10"));
        Assert.True(GameObject.Find("Btn2").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Btn3").GetComponent<Button>().interactable);
        // The loading object is captured before LoadLevel so it can still be checked once the
        // scene has switched to Level2.
        var loading = Find<LevelSelectionN>().loading;
        Find<LevelSelectionN>().LoadLevel(2);
        Assert.True(loading.activeSelf);
        Assert.Equal(2, GameManager.Instance.selected_Level);
        Assert.Equal("Level2", Scene);
        Load("LevelSelection");
        Find<LevelSelectionN>().onbtnBackScene();
        Assert.Equal("CarSelection", Scene);
    }

    [Fact]
    public void A_level_above_1_waits_with_time_stopped_until_the_objective_is_okayed()
    {
        var game = PlayLevel(2);
        Assert.True(Shown("Environment(Clone)") && Shown("PickUpStation"));
        Assert.Same(GameObject.Find("Truck1").transform, Find<RCC_Camera>().playerCar);
        // Three frames pass while the objective shows, yet the timer stays at 60 because timeScale
        // is 0.
        Scenes.Frames(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(60, game.current_time);
        // Okaying sets timeScale back to 1, and the next three frames take the timer from 60 to
        // 57.
        game.onOkBtn();
        Scenes.Frames(3);
        Assert.False(Shown("objective"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(57, game.current_time);
    }

    [Fact]
    public void Level_1_starts_without_stopping_time()
    {
        PlayLevel(1);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Parking_2_s_at_the_pick_up_sets_passengers_1_to_3_walking_and_loads_them()
    {
        PlayLevel(1).onOkBtn();
        var bus = GameObject.Find("Truck1").GetComponent<Rigidbody>();
        // Entering the pick-up trigger starts the stop. The bus stays kinematic through three
        // frames and is released on the fourth.
        Contact("OnTriggerEnter", "PickUpStation");
        Scenes.Frames(3);
        Assert.True(bus.isKinematic);
        Assert.True(Passengers.passengersloaded);
        foreach (string man in new[] { "man1", "man2", "man3" })
            Assert.True(GameObject.Find(man).GetComponent<TraficAI>().enabled && GameObject.Find(man).GetComponent<Animation>().isPlaying);
        Scenes.Frames(1);
        Assert.False(bus.isKinematic);
        // Reaching a walking passenger hides it, and leaving the pick-up after the stop has
        // finished does not fail the level.
        Contact("OnTriggerEnter", "man1");
        Assert.False(Shown("man1"));
        Contact("OnTriggerExit", "PickUpStation");
        Assert.False(Shown("Panel_fail"));
    }

    [Fact]
    public void The_next_level_of_the_run_starts_with_the_bus_empty_and_leaving_the_pick_up_before_2_s_fails_it()
    {
        PlayLevel(1).onOkBtn();
        Contact("OnTriggerEnter", "PickUpStation");
        Scenes.Frames(3);
        Contact("OnTriggerExit", "PickUpStation");
        Contact("OnTriggerEnter", "dropstation");
        Scenes.Frames(3);
        // ReStart returns to LevelSelection, so level 2 is loaded from there as a new run would
        // be.
        Find<GamePlay_9>().ReStart();
        Scenes.Frames(1);
        Find<LevelSelectionN>().LoadLevel(2);
        Scenes.Frames(2);
        // man4 is hidden and the bus is not held, so nothing from the finished level 1 run carries
        // over.
        Assert.False(Shown("man4"));
        Assert.False(GameObject.Find("Truck1").GetComponent<Rigidbody>().isKinematic);
        Find<GamePlay_9>().onOkBtn();
        Contact("OnTriggerEnter", "PickUpStation");
        // Leaving after a single frame, before the stop ends, must show the failure panel.
        Scenes.Frames(1);
        Contact("OnTriggerExit", "PickUpStation");
        Assert.True(Shown("Panel_fail"));
    }

    [Fact]
    public void Parking_2_s_at_the_drop_station_lets_passengers_4_to_6_out_then_completes_the_level()
    {
        // With 100 cash stored and level 3 locked, completing level 2 should leave 300 cash and
        // store 0 under Level3, which unlocks it.
        PlayerPrefs.SetInt("Cash_Earned", 100);
        PlayerPrefs.SetInt("Level3", 1);
        PlayLevel(2, 3).onOkBtn();
        Scenes.Frames(1);
        Contact("OnTriggerEnter", "PickUpStation");
        Scenes.Frames(3);
        Contact("OnTriggerExit", "PickUpStation");
        Contact("OnTriggerEnter", "dropstation");
        Scenes.Frames(3);
        // Passengers reappear at Out_Point one per frame, and the completion panel shows in the
        // same frame as the last one.
        Assert.Equal(new[] { "man4" }, Visible("man4", "man5", "man6", "Panel_complete"));
        Assert.Equal(GameObject.Find("Out_Point").transform.position, GameObject.Find("man4").transform.position);
        Scenes.Frames(1);
        Assert.Equal(new[] { "man4", "man5" }, Visible("man4", "man5", "man6", "Panel_complete"));
        Scenes.Frames(1);
        Assert.Equal(new[] { "man4", "man5", "man6", "Panel_complete" }, Visible("man4", "man5", "man6", "Panel_complete"));
        Assert.Equal(300, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
    }

    [Fact]
    public void The_timer_ticks_a_second_and_fails_the_level_at_0()
    {
        var game = PlayLevel(1);
        game.onOkBtn();
        // After 30 frames the timer reads 29, while the bar still shows 30 of 60 seconds, a fill
        // of 0.5.
        Scenes.Frames(30);
        Assert.Equal(29, game.current_time);
        // The image shows the time that Update saw, before this frame's tick.
        Assert.Equal(30 / 60f, Fill("timeImage"));
        // The remaining frames run the timer down to 0, which shows the failure panel; timeScale
        // only drops to 0 a frame later.
        Scenes.Frames(30);
        Assert.True(Shown("Panel_fail"));
        Scenes.Frames(1);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(4, 0.95f)]
    [InlineData(5, 0.85f)]
    public void Fuel_drains_every_20_s_by_005_below_level_5_and_by_015_from_it(int level, float left)
    {
        PlayLevel(level).onOkBtn();
        // Twenty frames leave the tank full and the 21st drains it: 1 - 0.05 = 0.95 at level 4 and
        // 1 - 0.15 = 0.85 at level 5, compared to 4 decimal places.
        Scenes.Frames(20);
        Assert.Equal(1, Fill("fuelImage"));
        Scenes.Frames(1);
        Assert.Equal(left, Fill("fuelImage"), 4);
    }

    [Fact]
    public void Running_out_of_fuel_fails_the_level()
    {
        var game = PlayLevel(1);
        // A fill of 0.05 set before okaying is emptied by one level-1 drain, so 21 frames reach
        // the failure.
        GameObject.Find("fuelImage").GetComponent<Image>().fillAmount = 0.05f;
        game.onOkBtn();
        Scenes.Frames(21);
        Assert.True(Shown("Panel_fail"));
    }

    [Fact]
    public void Pause_holds_time_until_resume_and_the_level_menu_adds_cash_and_respawns_the_chosen_truck()
    {
        var game = PlayLevel(1, 2);
        game.onOkBtn();
        game.onPauseClick();
        // The timer is read one frame after pausing, and five more frames must leave it unchanged.
        Scenes.Frames(1);
        float held = game.current_time;
        Scenes.Frames(5);
        Assert.True(Shown("Panel_pause"));
        Assert.Equal(held, game.current_time);
        game.Resume();
        // The two frames after Resume take only one second off the held value.
        Scenes.Frames(2);
        Assert.False(Shown("Panel_pause"));
        Assert.Equal(held - 1, game.current_time);
        // addCash is expected to leave Cash at 50.
        game.addCash();
        Assert.Equal(50, Cash);
        // Truck2 is moved away from its start so that reSpawn's return to carStartPos can be seen.
        GameObject.Find("Truck2").transform.position = new Vector3(5, 0, 5);
        game.reSpawn();
        Assert.Equal(GameObject.Find("carStartPos").transform.position, GameObject.Find("Truck2").transform.position);
    }

    [Fact]
    public void The_level_menus_quit_restart_and_go_home()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is unsubscribed right after Exit so it does not stay attached for later
        // tests.
        Application.quitting += onQuit;
        PlayLevel(1).Exit();
        Application.quitting -= onQuit;
        Assert.True(quit);
        // ReStart and home are each checked by the scene they load: LevelSelection and MainMenu.
        Find<GamePlay_9>().ReStart();
        Assert.Equal("LevelSelection", Scene);
        PlayLevel(1).home();
        Assert.Equal("MainMenu", Scene);
    }
}
