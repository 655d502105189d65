/*
 * Kills the hero in a level scene and checks when a revive is offered, how a video or an
 * interstitial revives, and when game over or the GoiYMua panel shows instead. The constructor
 * resets the engine, registers the level, marks a video ready and loads an empty quest list. Load
 * builds the level through Level.Customize with the given level time and endless flag. DieAt sets
 * the elapsed time, puts an enemy on the hero and waits for the revive check.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Death, the revive offer and its windows, revive by video or interstitial, game over.</summary>
[Collection("Engine")]
public class ReviveTests
{
    public ReviveTests()
    {
        Engine.Reset();
        Level.Customize = null;
        Level.Register();
        Advertisement.Ready = true;
        QuestManager.AddQuest(new List<QuestInfo>(), 1);
    }

    static UI_InGame UI => UI_InGame._static;

    static void Load(float levelTime = 100f, bool endless = false)
    {
        Level.Customize = controller =>
        {
            ObstacleController obstacle = controller.GetComponent<ObstacleController>();
            // The window rows show that this level time decides whether a late death is offered a
            // revive.
            obstacle.timeEnemy = 999f;
            obstacle.timeCompeleteGame = levelTime;
            obstacle.isEndless = endless;
        };
        SceneManager.LoadScene(Level.Scene);
        Engine.Step();
    }

    /// <summary>A grounded hero meets an enemy after the given seconds of play; the revive check comes 3 s later.</summary>
    static void DieAt(float seconds)
    {
        // timeDistance is set directly, so a death can be placed in any window without playing
        // that long.
        UI_InGame.timeDistance = seconds;
        GameObject enemy = new GameObject("Enemy", typeof(CircleCollider2D), typeof(QuestItem));
        enemy.tag = "Enemy";
        enemy.GetComponent<CircleCollider2D>().isTrigger = true;
        enemy.transform.position = PlayerController.Static.transform.position;
        Level.Run(3.1f);
    }

    [Fact]
    public void DeathInTheFirstWindowOffersReviveAndAVideoRevives()
    {
        Load();
        int videos = Advertisement.ShownCount;
        DieAt(45f);
        Assert.True(UI.reviveUI.activeSelf);
        // The offer shows with the countdown full and time stopped; Revive plays one video,
        // restarts time and puts the hero back at (-3.8, -3.6, 0).
        Assert.Equal(1f, UI.slideProcessRevive.value, 2);
        Assert.Equal(0f, Time.timeScale);
        UI.ClickButton("Revive");
        Assert.Equal(videos + 1, Advertisement.ShownCount);
        Assert.False(UI.reviveUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(PlayerController.Static.playDie);
        Assert.Equal(new Vector3(-3.8f, -3.6f, 0), PlayerController.Static.transform.position);
        float score = UI_InGame.score;
        Level.Run(1f);
        Assert.True(UI_InGame.score > score);
        Assert.False(PlayerController.Static.playDie);
    }

    /// <summary>Ads removed during play destroy the interstitial: then nothing revives.</summary>
    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void WithoutAVideoTheLoadedInterstitialRevives(bool adsRemoved, bool revived)
    {
        Load();
        // Removing ads during play is expected to leave Revive with nothing to show, so the offer
        // stays and time stays stopped.
        if (adsRemoved)
            ManageGameAds.control.RemoveAllAds();
        Advertisement.Ready = false;
        int fulls = InterstitialAd.ShownCount;
        DieAt(45f);
        UI.ClickButton("Revive");
        Assert.Equal(revived ? fulls + 1 : fulls, InterstitialAd.ShownCount);
        Assert.Equal(revived, !UI.reviveUI.activeSelf);
        Assert.Equal(revived, !PlayerController.Static.playDie);
        Assert.Equal(revived ? 1f : 0f, Time.timeScale);
    }

    [Fact]
    public void WithAdsRemovedSinceStartAndNoVideoReviveDoesNothingUntilGameOver()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        Load();
        Advertisement.Ready = false;
        DieAt(45f);
        UI.ClickButton("Revive");
        Assert.True(UI.reviveUI.activeSelf);
        Assert.True(PlayerController.Static.playDie);
        // 1010 frames at 60 per second, past the countdown that
        // UnansweredOfferCountsDownThenEndsTheGame times.
        Engine.Run(1010f / 60f);
        Assert.True(UI.GameoverUI.activeSelf);
    }

    [Theory]
    [InlineData(20f, 100f, false, false)]
    [InlineData(45f, 40f, false, true)]
    [InlineData(70f, 80f, false, true)]
    [InlineData(70f, 79f, false, false)]
    [InlineData(45f, 100f, true, false)]
    public void ReviveIsOfferedOnlyInItsWindows(float diedAt, float levelTime, bool endless, bool offered)
    {
        // Worked rows: 45 s in a 40 s level and 70 s in an 80 s level get the offer, while 70 s in
        // 79 s and 20 s do not, and the endless row gets none; CountDie goes from 14 to 15 only
        // when game over shows outside endless, and endless shows one interstitial.
        Load(levelTime, endless);
        PlayerPrefs.SetFloat("CountDie", 14f);
        int fulls = InterstitialAd.ShownCount;
        DieAt(diedAt);
        Assert.Equal(offered, UI.reviveUI.activeSelf);
        Assert.Equal(!offered, UI.GameoverUI.activeSelf);
        Assert.False(UI.GoiYMua.activeSelf);
        Assert.Equal(offered || endless ? 14f : 15f, PlayerPrefs.GetFloat("CountDie"));
        Assert.Equal(endless ? fulls + 1 : fulls, InterstitialAd.ShownCount);
        Assert.Equal(!offered && !endless ? 1f : 0f, Time.timeScale);
    }

    [Theory]
    [InlineData(50f, false)]
    [InlineData(70f, true)]
    public void AfterARevivalOnlyTheSecondWindowOffersOnce(float secondDeath, bool offered)
    {
        Load();
        DieAt(45f);
        UI.ClickButton("Revive");
        // After one revive a death at 50 s gets no offer and one at 70 s does; after the second
        // revive, 90 s gets none.
        DieAt(secondDeath);
        Assert.Equal(offered, UI.reviveUI.activeSelf);
        Assert.Equal(!offered, UI.GameoverUI.activeSelf);
        if (!offered)
            return;
        UI.ClickButton("Revive");
        DieAt(90f);
        Assert.False(UI.reviveUI.activeSelf);
        Assert.True(UI.GameoverUI.activeSelf);
    }

    /// <summary>The countdown drops per frame while time is stopped: about 1000 frames.</summary>
    [Fact]
    public void UnansweredOfferCountsDownThenEndsTheGame()
    {
        Load();
        DieAt(45f);
        // 900 frames leave the offer up with the countdown under 0.11; 110 more end it with game
        // over, the level complete and the hero's endGame set.
        Engine.Run(900f / 60f);
        Assert.True(UI.reviveUI.activeSelf);
        Assert.True(UI.slideProcessRevive.value < 0.11f);
        Assert.False(UI.GameoverUI.activeSelf);
        Engine.Run(110f / 60f);
        Assert.False(UI.reviveUI.activeSelf);
        Assert.True(UI.GameoverUI.activeSelf);
        Assert.True(ObstacleController._static.completeGame);
        Assert.True(PlayerController.Static.endGame);
    }

    [Fact]
    public void CancelOnTheOfferShowsGameOver()
    {
        Load();
        DieAt(45f);
        UI.ClickButton("Cancel");
        Assert.False(UI.reviveUI.activeSelf);
        Assert.True(UI.GameoverUI.activeSelf);
    }

    [Fact]
    public void PastFifteenDeathsTheBuyHintShowsInsteadOfGameOver()
    {
        Load();
        // At 15 deaths the GoiYMua panel replaces game over and the CountDie key is deleted;
        // CancleGoiY then shows game over.
        PlayerPrefs.SetFloat("CountDie", 15f);
        DieAt(20f);
        Assert.True(UI.GoiYMua.activeSelf);
        Assert.False(UI.GameoverUI.activeSelf);
        Assert.False(PlayerPrefs.HasKey("CountDie"));
        UI.ClickButton("CancleGoiY");
        Assert.False(UI.GoiYMua.activeSelf);
        Assert.True(UI.GameoverUI.activeSelf);
    }

    [Fact]
    public void PastFifteenDeathsWithoutAHintPanelTheGameIsOver()
    {
        Load();
        // With the panel set to null, the 15th death goes straight to game over.
        UI.GoiYMua = null;
        PlayerPrefs.SetFloat("CountDie", 15f);
        DieAt(20f);
        Assert.True(UI.GameoverUI.activeSelf);
    }
}
