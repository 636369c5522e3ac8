// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). No ad is fetched: an
// interstitial closes at once when shown, and no in-app purchase is ever paid.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> AdLoaded, AdClosed;
        public InterstitialAd(string adUnitId) { }
        bool _loaded;
        public void LoadAd(AdRequest request) { _loaded = true; AdLoaded?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() => _loaded;
        public void Show() { AdClosed?.Invoke(this, EventArgs.Empty); }
        public void Destroy() { }
    }

    public interface IInAppPurchaseResult
    {
        string ProductId { get; }
        void FinishPurchase();
    }

    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }

    /// <summary>The store never completes a purchase here, so the handler is kept but never told of one.</summary>
    public static class InAppPurchase
    {
        public static IInAppPurchaseHandler handler;
        public static void SetHandler(IInAppPurchaseHandler h) { handler = h; }
    }
}
