/*
 * Purchase handler for Google Mobile Ads: only the single listed SKU counts as valid, and a
 * finished purchase is completed and reported through a static message.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    private readonly string[] validSkus =
    {
    "android.test.purchased"
  };

    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }

    public bool IsValidPurchase(string sku)
    {
        foreach (string validSku in validSkus)
        {
            // Exact, case-sensitive match against each listed SKU.
            if (sku == validSku)
            {
                return true;
            }
        }

        return false;
    }

    public string AndroidPublicKey
    {
        get
        {
            // If this is null, local verification is skipped.
            return null;
        }
    }
}
