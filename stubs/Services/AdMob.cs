// Stand-in for Google Mobile Ads, AdMob (GoogleMobileAds.Api): every ad loads at once, a banner is
// visible while shown, an interstitial opens when shown and closes when the host closes it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>A banner's size.</summary>
    public class AdSize
    {
        /// <summary>The screen's width, at the height that suits the device.</summary>
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    /// <summary>Where a banner sits on the screen.</summary>
    public enum AdPosition
    {
        Top
    }

    /// <summary>A request for an ad.</summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        /// <summary>Builds an AdRequest.</summary>
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>A banner ad: loading it shows it; Show and Hide toggle it until Destroy.</summary>
    public class BannerView
    {
        /// <summary>The banner made last; the game keeps its own private.</summary>
        public static BannerView Latest { get; private set; }

        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>Whether the banner is on screen.</summary>
        public bool IsVisible { get; private set; }

        public bool IsDestroyed { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Latest = this;
        }

        /// <summary>Loads the banner, which then shows.</summary>
        public void LoadAd(AdRequest request)
        {
            if (IsDestroyed)
            {
                return;
            }
            IsVisible = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            IsVisible = !IsDestroyed;
        }

        public void Hide()
        {
            IsVisible = false;
        }

        public void Destroy()
        {
            IsDestroyed = true;
            IsVisible = false;
        }
    }

    /// <summary>A full-screen ad: loaded by LoadAd, shown once by Show.</summary>
    public class InterstitialAd
    {
        /// <summary>The interstitial made last; the game keeps its own private.</summary>
        public static InterstitialAd Latest { get; private set; }

        /// <summary>How many interstitials have been shown.</summary>
        public static int ShownCount { get; set; }

        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsDestroyed { get; private set; }

        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            Latest = this;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !IsDestroyed;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Opens the loaded ad; a shown ad must be loaded again before it shows again.</summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            ShownCount++;
            Debug.Log("AdMob: interstitial '" + adUnitId + "' shown.");
        }

        /// <summary>The user closes the shown ad.</summary>
        public void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            IsDestroyed = true;
            loaded = false;
        }
    }
}
