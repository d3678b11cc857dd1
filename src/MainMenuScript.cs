/*
 * Holds the main menu's two purchase-result panels, which AdsPurchased and AdsNotPurchased only
 * switch on, and hides the banner while the removeAds bool is not set.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

    public GameObject AdsPurchasedPanel;
    public GameObject AdsNotPurchasedPanel;

    public void CheckForBanner()
    {
        if (!PlayerPrefsX.GetBool("removeAds"))
        {
            AdsManagerLandelio.instance.HideBanner();
        }
    }

    public void AdsPurchased()
    {
        AdsPurchasedPanel.SetActive(true);
    }

    public void AdsNotPurchased()
    {
        AdsNotPurchasedPanel.SetActive(true);
    }
}
