using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Job 1: playing a level.</summary>
[Collection("Engine")]
public class PlayTests
{
    public PlayTests()
    {
        Engine.Reset();
        Level.Register();
    }

    [Fact]
    public void CoinTouchingTheHeroAddsThreeToTotalCoins()
    {
        SceneManager.LoadScene(Level.Scene);
        PlayerPrefs.SetInt("TotalCoins", 10);
        GameObject coin = new GameObject("Coin", typeof(CircleCollider2D), typeof(CoinParticle));
        coin.tag = "Coin";
        coin.GetComponent<CircleCollider2D>().isTrigger = true;
        coin.transform.position = PlayerController.Static.transform.position;
        Engine.Run(0.05f);
        Assert.Equal(13, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(coin.activeSelf);
    }
}
