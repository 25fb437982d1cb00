/*
 * Loads one Google Mobile Ads interstitial when the scene starts and shows it as soon as it is
 * ready. Start builds the ad and registers its event handlers. Update then keeps polling
 * ShowInterstitial each frame until a successful show sets showad to 1. The handlers only log
 * messages and change no state.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class InterstitialAdMob : MonoBehaviour {
    
    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// 0 until the ad has been shown, 1 after; it is never reset, so the ad appears at most once
    /// per instance.
    /// </summary>
    private int showad;

    	// Use this for initialization
	void Start () {
        showad = 0;
        this.RequestInterstitial();
    }
	
	// Update is called once per frame
	void Update () {
        // If loading fails nothing retries, so this branch stays active and logs "not ready" every
        // frame.
        if (showad == 0){
            this.ShowInterstitial();
        }
    }

    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        this.interstitial.AdLoaded += this.HandleInterstitialLoaded;

        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;

        this.interstitial.AdOpened += this.HandleInterstitialOpened;

        this.interstitial.AdClosing += this.HandleInterstitialClosing;

        this.interstitial.AdClosed += this.HandleInterstitialClosed;

        // All handlers are attached before LoadAd below, so the load result events reach them.
        this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    private AdRequest createAdRequest()
    {
        // A default request with no extra targeting or test settings.
        return new AdRequest.Builder().Build();
       
    }
    private void ShowInterstitial()
    {
        // Show is only called after IsLoaded reports true; the flag is set right after, so the
        // next Update stops calling this method.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            showad = 1;
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet.");
        }
    }

    /// <summary>
    /// Follows the same logging pattern as the interstitial handlers, with its own message text.
    /// </summary>
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    /// <summary>
    /// Closing and Closed are separate events; both only log here.
    /// </summary>
    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
}
