/*
 * Checks the remove-ads purchase on the main menu. A buy request is logged and answered with the
 * not-purchased panel, while a processed buynoads purchase clears the removeAds flag, hides the
 * banner and shows the purchased panel.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void Asking_to_remove_ads_is_answered_unpaid_and_the_main_menu_says_so()
    {
        Load("MainMenu");
        IAPManager.instance.BuyNoAd();
        Assert.Contains("Purchasing product asychronously: 'buynoads'", Printed);
        Assert.Equal(new[] { "AdsNotPurchasedPanel" }, Visible("AdsPurchasedPanel", "AdsNotPurchasedPanel"));
    }

    [Fact]
    public void A_delivered_purchase_turns_the_ads_off_hides_the_banner_and_thanks_the_player()
    {
        // The flag starts true so the test can see ProcessPurchase set it to false.
        PlayerPrefsX.SetBool("removeAds", true);
        Load("MainMenu");
        IAPManager.instance.ProcessPurchase(new PurchaseEventArgs(new Product("buynoads")));
        Assert.False(PlayerPrefsX.GetBool("removeAds"));
        Assert.Contains("ad: banner hidden", Printed);
        Assert.Equal(new[] { "AdsPurchasedPanel" }, Visible("AdsPurchasedPanel", "AdsNotPurchasedPanel"));
    }
}
