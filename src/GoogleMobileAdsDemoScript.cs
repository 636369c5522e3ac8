/*
 * Holds the game's interstitial ad and hands the purchase handler to the ads plug-in.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
    public static string OutputMessage;

    public InterstitialAd interstitial = new InterstitialAd("interstitial");

    private void Awake() {
        interstitial.LoadAd(new AdRequest.Builder().Build());
        InAppPurchase.SetHandler(new GoogleMobileAdsDemoHandler());
    }

    public void ShowInterstitial() {
        interstitial.Show();
    }
}
