/*
 * Keeps one Google Mobile Ads banner and one interstitial alive across scenes. The interstitial is
 * requested in Start and replaced by a fresh request each time it closes, while the banner is
 * created only on the first ShowBanner. ShowFullAdsRevive marks the show so that the close handler
 * revives the player through UI_InGame; ShowFullAds shows the same ad without that follow-up.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Unity.Lang;

/// <summary>
/// Persistent singleton for the banner and the interstitial; every public call does nothing while
/// noAds is set.
/// </summary>
public class ManageGameAds : MonoBehaviour {

    public static ManageGameAds control;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private AdRequest request;
    private AdRequest requestInter;

    private bool noAds;
    private bool isBannerLoaded;
    
    public bool isCloseAd;
    private bool isRevivePlayer;
    
    void Awake()
    {
        // not destroy gameobject when loading new scene
        if (!control)
        {
            control = this;

            // Only the surviving instance reads the RemoveAds value, and any value above zero
            // switches ads off.
            noAds = Utils.GetInt("RemoveAds", 0) > 0 ? true : false;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad (gameObject);
    }
    public void HandleOnInterstitialClosed(object sender, System.EventArgs args)
    {
        // The closed ad is released and a new one is loaded so the next Show call has an ad ready.
        interstitial.Destroy();
        RequestInterstitialAds();

        // A revive follows only an ad opened by ShowFullAdsRevive, and the flag is cleared first
        // so one close revives once.
        if (isRevivePlayer)
        {
            isRevivePlayer = false;
            UI_InGame._static.RevivePlayerWithAD();
        }
    }
    public void HandleOnBannerLoaded(object sender, System.EventArgs args)
    {
        isBannerLoaded = true;
    }
    void RequestBannerAds()
    {
        string adsUnitIDBanner = "YOUR_ADMOB_BANNER_UNIT_ID";
        bannerView = new BannerView(adsUnitIDBanner, AdSize.SmartBanner, AdPosition.Top);

        // Create an empty ad request.
        request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);

        // handle events
        bannerView.OnAdLoaded += HandleOnBannerLoaded;
    }

    void RequestInterstitialAds()
    {
        string adsUnitIDInsterstial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        interstitial = new InterstitialAd(adsUnitIDInsterstial);

        requestInter = new AdRequest.Builder().Build();
        interstitial.LoadAd(requestInter);

        interstitial.OnAdClosed += HandleOnInterstitialClosed;
    }

    void RequestAds()
    {
        RequestBannerAds();
        RequestInterstitialAds();
    }

    void Start()
    {
        if (noAds) return;

        RequestInterstitialAds();
    }
    public void HideBanner()
    {
        if (noAds) return;
        bannerView.Hide();
    }
    public void ShowBanner()
    {
        if (noAds) return;
        if (bannerView != null)
            bannerView.Show();
        else
            RequestBannerAds();
    }
    public void ShowFullAdsRevive()
    {
        if (noAds) return;
        // If no interstitial has finished loading, nothing is shown and the revive flag stays
        // unset, so no revive follows.
        if (interstitial.IsLoaded())
        {
            isRevivePlayer = true;
            isCloseAd = true;
            interstitial.Show();
        }
    }
    public void ShowFullAds()
    {
        if (noAds) return;
        if (interstitial.IsLoaded())
        {
            isCloseAd = false;
            interstitial.Show();
        }
    }

    public void RemoveAllAds()
    {
        // Setting noAds first makes every later public call return early, banner requests
        // included.
        noAds = true;
        if (bannerView != null)
            bannerView.Destroy();
        if (interstitial != null)
            interstitial.Destroy();
    }
}
