/*
 * Builds a main menu with the coin shop, the ads manager and the purchaser, and checks diamond
 * trades, video rewards, gold packs, remove-ads and restore. Ad state is set through
 * Advertisement.Ready and observed through BannerView.Latest, InterstitialAd.Latest and
 * ShownCount. Before ShopKit.PaidStore.Open, purchases must change nothing.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Coins and diamonds, video and store purchases, restore, and ads.</summary>
[Collection("Engine")]
public class StoreTests
{
    MainMenu menu;
    BuyCoinWithDiamond store;

    public StoreTests()
    {
        Engine.Reset();
        Advertisement.Ready = true;
        Engine.RegisterScene("MainMenu", () =>
        {
            ShopKit.Basics();
            ShopKit.Add<ManageGameAds>("Ads");
            menu = ShopKit.Fill(ShopKit.Add<MainMenu>("MainMenu"));
            store = ShopKit.Fill(ShopKit.Add<BuyCoinWithDiamond>("ShopCoin"));
            // One trade: 5 diamonds for 500 coins.
            store.listDiamondCoin = new List<DiamondCoin> { new DiamondCoin { diamond = 5, coin = 500 } };
            store.valueDiamond = new[] { 1000, 5500, 14400, 32500, 63000 };
        });
    }

    [Theory]
    [InlineData(10, 5, 600)]
    [InlineData(4, 4, 100)]
    public void DiamondsBuyCoinsOnlyWhenThereAreEnough(int diamonds, int left, int coins)
    {
        // With 10 diamonds and 100 coins a click leaves 5 and 600. With 4 diamonds it is refused,
        // leaving 4 and 100. The labels must match the stored values.
        PlayerPrefs.SetInt("TotalDiamons", diamonds);
        PlayerPrefs.SetInt("TotalCoins", 100);
        ShopKit.Load();
        store.ClickBuy(0);
        Assert.Equal(left, PlayerPrefs.GetInt("TotalDiamons"));
        Assert.Equal("" + coins, TotalCoins.Static.totalCoinsText.text);
        Assert.Equal("" + left, TotalCoins.Static.totalDiamondText.text);
    }

    [Theory]
    [InlineData(true, 100)]
    [InlineData(false, 0)]
    public void VideoPaysCoinsOnlyWhenItFinishes(bool ready, int coins)
    {
        Advertisement.Ready = ready;
        ShopKit.Load();
        store.ViewVideoAds();
        // A ready video pays 100 coins; otherwise nothing is added.
        Assert.Equal(coins, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Theory]
    [InlineData(0, 1000)]
    [InlineData(1, 5500)]
    [InlineData(2, 14400)]
    [InlineData(3, 32500)]
    [InlineData(4, 63000)]
    public void GoldPackAddsItsCoinsOnlyWhenPaid(int pack, int coins)
    {
        ShopKit.Load();
        store.BuyDiamond(pack);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        ShopKit.PaidStore.Open();
        store.BuyDiamond(pack);
        // Pack i pays valueDiamond[i], e.g. pack 2 gives 14400.
        Assert.Equal(coins, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void PaidRemoveAdsIsStoredAndEndsBannerAndInterstitial()
    {
        ShopKit.Load();
        menu.OnButtonClick("Setting");
        BannerView banner = BannerView.Latest;
        InterstitialAd interstitial = InterstitialAd.Latest;
        store.RemoveAds();
        // Before the store opens, the offer and the banner stay. A paid RemoveAds stores the flag,
        // destroys both ads and stops ShowFullAds from showing anything.
        Assert.True(store.objRemoveAds.activeSelf && banner.IsVisible);
        ShopKit.PaidStore.Open();
        store.RemoveAds();
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(store.objRemoveAds.activeSelf);
        Assert.True(banner.IsDestroyed && interstitial.IsDestroyed);
        InterstitialAd.ShownCount = 0;
        ManageGameAds.control.ShowFullAds();
        Assert.Equal(0, InterstitialAd.ShownCount);
    }

    /// <summary>A later launch requests no ad and hides the offer.</summary>
    [Fact]
    public void StoredRemoveAdsKeepsAdsAndTheOfferAway()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        BannerView banner = BannerView.Latest;
        InterstitialAd interstitial = InterstitialAd.Latest;
        ShopKit.Load();
        menu.OnButtonClick("Setting");
        // Unchanged Latest references mean this launch created no banner or interstitial.
        Assert.Same(banner, BannerView.Latest);
        Assert.Same(interstitial, InterstitialAd.Latest);
        Assert.False(store.objRemoveAds.activeSelf);
    }

    [Fact]
    public void BannerShowsAndHidesAndAShownInterstitialIsReplaced()
    {
        ShopKit.Load();
        InterstitialAd first = InterstitialAd.Latest;
        menu.OnButtonClick("Setting");
        BannerView banner = BannerView.Latest;
        Assert.True(banner.IsVisible);
        menu.OnButtonClick("Ok");
        Assert.False(banner.IsVisible);
        menu.OnButtonClick("Setting");
        Assert.Same(banner, BannerView.Latest);
        Assert.True(banner.IsVisible);
        InterstitialAd.ShownCount = 0;
        ManageGameAds.control.ShowFullAds();
        Assert.Equal(1, InterstitialAd.ShownCount);
        // A shown interstitial is replaced only when it closes, and the replacement is already
        // loaded.
        Assert.Same(first, InterstitialAd.Latest);
        first.Close();
        Assert.NotSame(first, InterstitialAd.Latest);
        Assert.True(InterstitialAd.Latest.IsLoaded());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RestoreBringsBackOnlyWhatTheStoreHolds(bool held)
    {
        ShopKit.Load();
        if (held)
            ShopKit.PaidStore.Open(Purchaser.kProductIDNonConsumableRemoveAds);
        menu.OnButtonClick("Restore");
        Assert.Equal(held ? 1 : 0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(!held, store.objRemoveAds.activeSelf);
    }
}
