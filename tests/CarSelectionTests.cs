/*
 * Drives the truck selection scene through its buttons and contacts, then checks which objects are
 * shown, the cash and the unlock keys. Keys are set before Scenes.Boot so that the scene starts
 * with them; in these tests a TruckN key of 1 keeps truck N locked, and buying sets it to 0.
 * Visible keeps the order of the names it is given, so each expected array lists the shown objects
 * in showroom order.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests : GameTest
{
    /// <summary>
    /// Every object whose visibility the showroom tests compare; Visible returns the ones
    /// GameObject.Find can reach, in this order.
    /// </summary>
    static readonly string[] showroom = { "Truck1", "Truck2", "Truck3", "Lock", "btn_buy", "btn_Play", "RateImage1", "RateImage2" };

    [Fact]
    public void Browsing_to_a_locked_truck_shows_it_alone_with_lock_and_buy_and_the_cash()
    {
        PlayerPrefs.SetInt("Truck2", 1);
        Scenes.Boot();
        Find<CarSelection>().Btn_Next_Click();
        Assert.Equal(new[] { "Truck2", "Lock", "btn_buy", "RateImage1" }, Visible(showroom));
        // Cash changed after the start shows in the text only once a frame, here one second, has
        // passed.
        PlayerPrefs.SetInt("Cash_Earned", 1234);
        Scenes.Frames(1);
        Assert.Equal("1234", GameObject.Find("CashEarnedText").GetComponent<Text>().text);
    }

    [Fact]
    public void Browsing_wraps_both_ways_and_an_open_truck_shows_play()
    {
        Scenes.Boot();
        // From truck 1, Back wraps round to truck 3, and Next from there wraps back to truck 1.
        Find<CarSelection>().Btn_Back_Click();
        Assert.Equal(new[] { "Truck3", "btn_Play", "RateImage2" }, Visible(showroom));
        Find<CarSelection>().Btn_Next_Click();
        Assert.Equal(new[] { "Truck1", "btn_Play" }, Visible(showroom));
    }

    [Fact]
    public void Buying_truck_2_for_2000_opens_it()
    {
        PlayerPrefs.SetInt("Truck2", 1);
        PlayerPrefs.SetInt("Cash_Earned", 2000);
        Scenes.Boot();
        Find<CarSelection>().Btn_Next_Click();
        Find<CarSelection>().buyCar();
        // Cash of 2000 minus the price of 2000 leaves 0, and the Truck2 key goes from 1 to 0.
        Assert.Equal(0, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("Truck2"));
        Assert.Equal(new[] { "Truck2", "btn_Play", "RateImage1" }, Visible(showroom));
    }

    [Fact]
    public void Truck_3_costs_3000_and_too_little_cash_shows_the_message_until_ok()
    {
        PlayerPrefs.SetInt("Truck3", 1);
        PlayerPrefs.SetInt("Cash_Earned", 2999);
        Scenes.Boot();
        var car = Find<CarSelection>();
        car.Btn_Back_Click();
        // 2999 is one short of 3000, so nothing is spent and the message appears; with exactly
        // 3000 the purchase below goes through.
        car.buyCar();
        Assert.True(Shown("messgae_image"));
        Assert.Equal(2999, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Truck3"));
        car.ok_btn();
        Assert.False(Shown("messgae_image"));
        PlayerPrefs.SetInt("Cash_Earned", 3000);
        car.buyCar();
        Assert.Equal(0, Cash);
        Assert.Equal(new[] { "Truck3", "btn_Play", "RateImage2" }, Visible(showroom));
    }

    [Fact]
    public void Play_shows_the_interstitial_while_removeAds_is_set_and_the_level_drives_the_chosen_truck()
    {
        PlayerPrefsX.SetBool("removeAds", true);
        // Level 2 with truck 3: two Next presses, Play, then the level.
        PlayLevel(2, 3);
        Assert.Contains("ad: interstitial shown", Printed);
        Assert.Equal(new[] { "Truck3" }, Visible("Truck1", "Truck2", "Truck3"));
        // The camera follows the chosen truck, not the first one.
        Assert.Same(GameObject.Find("Truck3").transform, Find<RCC_Camera>().playerCar);
    }

    [Fact]
    public void Without_removeAds_play_shows_no_ad_and_back_goes_to_the_main_menu()
    {
        Scenes.Boot();
        Find<CarSelection>().onbtnPlay();
        Assert.Equal("LevelSelection", Scene);
        Assert.DoesNotContain("ad: interstitial", Printed);
        Scenes.Boot();
        Find<CarSelection>().onbtnBackScene();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void A_collision_flashes_the_damage_image_for_a_second_but_luggage_does_not()
    {
        Scenes.Boot();
        var damage = GameObject.Find("Truck_Damage").GetComponent<Image>();
        // The contact goes to the CarSelection object itself; a body tagged Luggage leaves the
        // damage image off.
        Scenes.Contact(GameObject.Find("CarSelection"), "OnCollisionEnter", new GameObject("bag") { tag = "Luggage" });
        Assert.False(damage.enabled);
        Scenes.Contact(GameObject.Find("CarSelection"), "OnCollisionEnter", new GameObject("wall"));
        Assert.True(damage.enabled);
        // One frame is one second, enough for the flash to end.
        Scenes.Frames(1);
        Assert.False(damage.enabled);
    }

    [Fact]
    public void The_video_panels_ask_for_a_video_and_a_watched_one_pays_1000_and_reloads_the_scene()
    {
        PlayerPrefs.SetInt("Cash_Earned", 100);
        Scenes.Boot();
        var car = Find<CarSelection>();
        // Cleared so that the assertion below shows that ShowRVRPanel asks for a video.
        RewardedVideoAdTest.instance.isLoaded = false;
        car.ShowRVRPanel();
        Assert.True(Shown("RVRPanel") && RewardedVideoAdTest.instance.isLoaded);
        car.ShowRVRPanelBack();
        car.ShowRVInformationPanel();
        Assert.Equal(new[] { "RVInformationPanel" }, Visible("RVRPanel", "RVInformationPanel"));
        car.ShowRVInformationPanelBack();
        Assert.False(Shown("RVInformationPanel"));
        // With a video loaded, RVR_GiveGOLD shows it and leaves rewardValue at 1, which
        // GiveRewardLevel then pays out: 100 + 1000 = 1100.
        car.RVR_GiveGOLD();
        Assert.Contains("ad: rewarded video shown", Printed);
        Assert.Equal(1, GMads.rewardValue);
        car.GiveRewardLevel();
        Assert.Equal(1100, Cash);
        // The scene was loaded again, so FindObjectOfType now returns a new CarSelection.
        Assert.NotSame(car, Find<CarSelection>());
    }

    [Fact]
    public void With_no_video_loaded_or_watched_the_information_panel_shows_and_nothing_is_paid()
    {
        Scenes.Boot();
        // No video is loaded, so RVR_GiveGOLD opens the information panel instead of showing one.
        RewardedVideoAdTest.instance.isLoaded = false;
        Find<CarSelection>().RVR_GiveGOLD();
        Assert.True(Shown("RVInformationPanel"));
        Assert.DoesNotContain("ad: rewarded video shown", Printed);
        Find<CarSelection>().ShowRVInformationPanelBack();
        var car = Find<CarSelection>();
        // rewardValue is still 0, so GiveRewardLevel pays nothing, shows the panel again and keeps
        // the same scene.
        car.GiveRewardLevel();
        Assert.True(Shown("RVInformationPanel"));
        Assert.Equal(0, Cash);
        Assert.Same(car, Find<CarSelection>());
    }
}
