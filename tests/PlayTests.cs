/*
 * Plays a level scene in the engine and checks coins, the finish results, power-ups, health and
 * saved quest progress. The constructor resets the engine, registers the level, sets timeEnemy to
 * 100 through Level.Customize, zeroes the score and loads three quests for map 1; single tests
 * replace Customize before loading. Tap, Coin and OnHero put input or objects on the hero and let
 * the level run so the contact is handled.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Playing a level; rules of health, quests and the power-up bar.</summary>
[Collection("Engine")]
public class PlayTests
{
    /// <summary>
    /// Needs 1 coin, 1 level completion and 99 coins, so the finish test expects the first two
    /// stars lit and the third dark.
    /// </summary>
    readonly List<QuestInfo> quests = new List<QuestInfo> { new QuestInfo("Coin", TargetQuest.Coin, 1, 0, 0, 0), new QuestInfo("End", TargetQuest._completeLevel, 1, 0, 0, 0), new QuestInfo("More", TargetQuest.Coin, 99, 0, 0, 0) };

    public PlayTests()
    {
        Engine.Reset();
        Level.Register();
        Level.Customize = c => c.GetComponent<ObstacleController>().timeEnemy = 100f;
        UI_InGame.score = 0;
        QuestManager.AddQuest(quests, 1);
    }

    static void Tap(float seconds)
    {
        Input.Press(KeyCode.Mouse0);
        Level.Run(seconds);
        Input.Release(KeyCode.Mouse0);
    }

    /// <summary>A coin the given height above the hero.</summary>
    internal static GameObject Coin(float above)
    {
        // Placed relative to the hero and tagged Coin with a trigger collider; MenuTests also uses
        // it, which is why it is internal.
        GameObject coin = Level.Make("Coin", PlayerController.Static.transform.position + new Vector3(0, above, 0), null, typeof(CircleCollider2D), typeof(CoinParticle));
        coin.tag = "Coin";
        coin.GetComponent<CircleCollider2D>().isTrigger = true;
        return coin;
    }

    static GameObject OnHero(ObjPool pool)
    {
        // Taken from the pool, moved onto the hero and activated; the 0.05 s run lets the level
        // handle the contact, and callers check whether the returned object was then deactivated.
        GameObject go = pool.GetObjWithPos();
        go.transform.position = PlayerController.Static.transform.position;
        go.SetActive(true);
        Level.Run(0.05f);
        return go;
    }

    [Theory]
    [InlineData(false, 13)]
    [InlineData(true, 16)]
    public void CoinTouchingTheHeroAddsThreeOrSixWithX2Coin(bool x2Coin, int total)
    {
        SceneManager.LoadScene(Level.Scene);
        // Starting at 10 coins, one coin brings 3, or 6 with x2Coin: 13 or 16.
        PlayerPrefs.SetInt("TotalCoins", 10);
        PlayerController.Static.isX2CoinIndicator = x2Coin;
        GameObject coin = Coin(0f);
        Engine.Run(0.05f);
        Assert.Equal(total, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(coin.activeSelf);
    }

    /// <summary>Rows: stars saved before, stars saved after, level the map opens.</summary>
    [Theory]
    [InlineData(0, 2, 2)]
    [InlineData(3, 3, 1)]
    public void PlayingToTheFinishShowsResults(int savedStars, int stars, int reached)
    {
        Text best = null;
        // Sets timeCompeleteGame to 3 and timeEnemy to 0.5, drops the second enemy from the list
        // and adds a BestScore text under Win, which is later compared with the score text.
        Level.Customize = c =>
        {
            c.GetComponent<ObstacleController>().timeCompeleteGame = 3f;
            c.GetComponent<ObstacleController>().timeEnemy = 0.5f;
            c.GetComponent<GenEnemyController>().listEnemy.RemoveAt(1);
            best = Level.Make("Best", Vector3.zero, GameObject.Find("Win").transform, typeof(Text), typeof(BestScore)).GetComponent<Text>();
        };
        PlayerPrefs.SetInt("QuestMap1Star", savedStars);
        SceneManager.LoadScene(Level.Scene);
        PlayerController hero = PlayerController.Static;
        Tap(0.2f);
        Tap(0.5f);
        Assert.True(hero.isLeft && hero.isGrounded && hero.transform.position.x > 3f);
        Tap(0.8f);
        // The three taps take 1.5 s of the 3 s level, so the distance slider is expected near
        // half.
        Assert.InRange(UI_InGame._static.sliderDictance.value, 0.4f, 0.6f);
        Level.Run(10f);
        UI_InGame ui = UI_InGame._static;
        Assert.True(ui.WindUI.activeSelf);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(ui.WindUI.GetComponent<UIQuestOver>().starMission, s => s.activeSelf));
        // Saved 0 becomes 2 stars and reached level 2; saved 3 stays 3 and the reached level stays
        // 1.
        Assert.Equal(stars, PlayerPrefs.GetInt("QuestMap1Star"));
        Assert.Equal(reached, PlayerPrefs.GetInt(LevelsMap.ReachedLevelKey, 1));
        Assert.Equal(3 * QuestManager.getQuest(0).process, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(UI_InGame.score > 100f && UI_InGame.score == PlayerPrefs.GetFloat("highscore"));
        Assert.Equal(ui.scoreText.text, best.text);
    }

    [Fact]
    public void PowerUpsLastUntilTheirBarEmpties()
    {
        SceneManager.LoadScene(Level.Scene);
        PlayerController hero = PlayerController.Static;
        Level.Run(0.1f);
        ProgressBar bar = UI_InGame._static.progressBar;
        ObstacleController._static.listPowerUp.ForEach(p => OnHero(p));
        Assert.True(hero.isMagnetIndicator && hero.isFastSpeedIndicator && hero.isX2CoinIndicator);
        Assert.True(hero.shieldParticle.gameObject.activeSelf && hero.skeletonGhostWild.isStandFade && PlayerController.health == 1);
        Coin(4f);
        Level.Run(0.5f);
        // The coin 4 units above the hero is still collected, and with x2Coin it adds 6.
        Assert.Equal(6, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(bar.magnet.enabled && bar.x2Coin.enabled);
        // After 7.5 s more the magnet and x2Coin are off and the bar is full again.
        Level.Run(7.5f);
        Assert.False(hero.isMagnetIndicator || hero.isX2CoinIndicator || bar.magnet.enabled || bar.x2Coin.enabled || hero.magnetParticle.activeSelf);
        Assert.Equal(1f, bar._ProgressBar.fillAmount);
    }

    [Theory]
    [InlineData(false, false, 1, -1)]
    [InlineData(true, false, 1, 0)]
    [InlineData(false, true, 1, 0)]
    [InlineData(false, true, 2, -1)]
    public void GroundedHitsCostHealth(bool shield, bool player2, int hits, int health)
    {
        SceneManager.LoadScene(Level.Scene);
        PlayerController hero = PlayerController.Static;
        hero.isPlayer2 = player2;
        Level.Run(0.1f);
        // Rows: one hit without shield leaves health -1 and kills the hero; the shield or player2
        // absorbs one hit (0), and player2 dies on the second.
        if (shield)
            OnHero(ObstacleController._static.listPowerUp[1]);
        for (int i = 0; i < hits; i++)
            Assert.False(OnHero(ObstacleController._static.GetComponent<GenEnemyController>().listEnemy[1]).activeSelf);
        Assert.Equal(health, PlayerController.health);
        Assert.Equal(health < 0, hero.playDie);
        Assert.False(hero.shieldParticle.gameObject.activeSelf);
    }

    [Fact]
    public void QuestsCountAndSaveUnderTheMapsKeys()
    {
        QuestManager.CollectItem(TargetQuest.Coin);
        // CollectItem counts for both coin quests, so Process0 and Process2 hold 1; Process1 is
        // written as 0 rather than left at the -1 default, one star is saved, and the list passed
        // to AddQuest is expected to keep 0.
        QuestManager.SaveQuest(1);
        Assert.Equal(0, quests[0].process);
        Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { PlayerPrefs.GetInt("QuestMap1Process0"), PlayerPrefs.GetInt("QuestMap1Process1", -1), PlayerPrefs.GetInt("QuestMap1Process2"), PlayerPrefs.GetInt("QuestMap1Star") });
        Assert.True(QuestManager.CheckQuest(0) && QuestManager.LoadQuest(0));
        Assert.False(QuestManager.CheckQuest(2) || QuestManager.LoadQuest(2));
    }

    [Fact]
    public void SkeletonResultsLightAStarForEachStarEvent()
    {
        SceneManager.LoadScene(Level.Scene);
        Engine.Step();
        UIQuestOver win = UI_InGame._static.WindUI.GetComponent<UIQuestOver>();
        win.isSkeleton = true;
        win.objStarSkeleton = new GameObject("StarSkeleton", typeof(SkeletonAnimation));
        win.skeletonAnim = win.objStarSkeleton.GetComponent<SkeletonAnimation>();
        // Two star events at 0.3 and 0.6 s of run2, and the first two quests made complete by a
        // need of 0, so the 1.1 s run is expected to light two of the three stars.
        win.skeletonAnim.animationEvents.Add(new SpineEventKey { animation = "run2", name = "attack1", time = 0.3f });
        win.skeletonAnim.animationEvents.Add(new SpineEventKey { animation = "run2", name = "attack2", time = 0.6f });
        win.starAnim = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
        foreach (GameObject star in win.starAnim)
            star.SetActive(false);
        quests[0].totalNeed = quests[1].totalNeed = 0;
        QuestManager.AddQuest(quests, 1);
        win.gameObject.SetActive(true);
        win.ShowResult();
        Level.Run(1.1f);
        Assert.Equal(new[] { true, true, false }, win.starAnim.Select(star => star.activeSelf));
    }
}
