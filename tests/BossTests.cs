/*
 * Drives boss levels. Load sets a Level.Customize hook that builds a boss item and wires its
 * health bar, controller, shot, death effect and AI, marks the level's ObstacleController as a
 * boss level, and then loads the level scene. Tests advance game time with Level.Run or
 * Engine.Run. They then assert on the boss's presence, its Spine animation tracks, its health, the
 * hero's death flag and whether the level is complete. A few tests build bosses or boss parts
 * directly, without a level.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Boss levels.</summary>
[Collection("Engine")]
public class BossTests
{
    /// <summary>
    /// Runs before every test, since xUnit builds a new instance each time. Customize is cleared so
    /// that a hook left by an earlier test cannot build a boss into this one.
    /// </summary>
    public BossTests()
    {
        Engine.Reset();
        Level.Register();
        Level.Customize = null;
        QuestManager.AddQuest(new List<QuestInfo>(), 1);
    }

    static readonly Vector3 Top = new Vector3(0, 5, 0);

    /// <summary>
    /// start places the boss and its child parts, and moveTo is used only by the default BossAI1.
    /// more adjusts the boss after the default wiring, and ai swaps in another AI component, which
    /// still receives the controller through the dynamic field set below.
    /// </summary>
    static void Load(Vector3 start, Vector3 moveTo, Action<GameObject> more = null, Type ai = null)
    {
        Level.Customize = c =>
        {
            GameObject boss = Level.Item("Boss", "Boss", start, typeof(SkeletonAnimation), typeof(BossHealth), typeof(BossController), ai ?? typeof(BossAI1));
            boss.GetComponent<BossHealth>().healthBar = Level.Make("Bar", start, boss.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            BossController control = boss.GetComponent<BossController>();
            control.timeEnemy = 100;
            control.objShoot = Level.Item("Shot", "BossWeapon", Vector3.zero, typeof(Su1), typeof(QuestItem));
            control.objShoot.GetComponent<Su1>().speedAttack = 10;
            control.animDie = Engine.Prefab("BossDie");
            control.posCheckGround = Level.Make("Feet", start, boss.transform).transform;
            ((dynamic)boss.GetComponent(ai ?? typeof(BossAI1))).controller = control;
            // Only the default BossAI1 is given posMoveTo and moveY. The curve has value 0 at both
            // of its keys.
            if (ai == null)
            {
                boss.GetComponent<BossAI1>().posMoveTo = moveTo;
                boss.GetComponent<BossAI1>().moveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
            }
            more?.Invoke(boss);
            ObstacleController obstacle = c.GetComponent<ObstacleController>();
            // With timeCompeleteGame at 1, the first test finds the boss absent at 0.9 s and
            // present at 1.1 s.
            obstacle.timeCompeleteGame = 1;
            obstacle.isBoss = true;
            obstacle.objBoss = boss;
            // A pool of one KillBoss item, the power-up that
            // DuringTheFightOnlyBossKillPowerUpsDrop expects to see.
            obstacle.powerKillBoss = Level.Pool(Level.Item("KillBoss", "KillBoss", new Vector3(3.8f, 9f, 0)), 1);
        };
        SceneManager.LoadScene(Level.Scene);
    }

    /// <summary>
    /// FindObjectOfType returns null once no BossController is left, which is how the tests see the
    /// boss leave.
    /// </summary>
    static BossController Boss => Object.FindObjectOfType<BossController>();

    [Fact]
    public void BossComesAtLevelEndAndDiesToTheHeroCompletingTheLevel()
    {
        // With 5 health the boss arrives between 0.9 s and 1.1 s. Within the next 1.5 s it is gone
        // and the level is complete, and 4 s later WindUI is active.
        Load(new Vector3(-3.8f, -2f, 0), new Vector3(-3.8f, -3.6f, 0), b => b.GetComponent<BossHealth>().health = 5);
        Level.Run(0.9f);
        Assert.Null(Boss);
        Level.Run(0.2f);
        Assert.NotNull(Boss);
        Assert.Null(GameObject.FindGameObjectWithTag("Distance"));
        Level.Run(1.5f);
        Assert.Null(Boss);
        Assert.True(ObstacleController._static.completeGame);
        Level.Run(4f);
        Assert.True(UI_InGame._static.WindUI.activeSelf);
    }

    /// <summary>Once at its spot the boss attacks, and on the attack's end shoots at the hero, but not from below y 0.</summary>
    [Theory]
    [InlineData(3f, true)]
    [InlineData(-1f, false)]
    public void BossAttacksAndShootsAtTheHeroFromAboveOnly(float y, bool shoots)
    {
        // The boss starts 1 unit above its target y. At y 3 the shot kills the hero, while at y -1
        // the boss attacks but the hero survives.
        Load(new Vector3(0, y + 1, 0), new Vector3(0, y, 0));
        Level.Run(4.5f);
        // Track 1 carries the attack, and no Su1 exists yet, so the shot only comes later, when
        // the attack ends.
        Assert.Equal("attack", Boss.skeletonAnimation.state.GetCurrent(1).Name);
        Assert.Null(Object.FindObjectOfType<Su1>());
        Level.Run(2f);
        Assert.Equal(shoots, PlayerController.Static.playDie);
    }

    /// <summary>BossAttack spawns one of its su2 after each wait, however many enemies it lists.</summary>
    [Fact]
    public void BossAttackKeepsSpawningItsSu2()
    {
        GameObject su2 = Engine.Prefab("Su2");
        su2.tag = "BossWeapon";
        BossAttack boss = new GameObject("Boss", typeof(SkeletonAnimation), typeof(BossAttack)).GetComponent<BossAttack>();
        (boss.su2, boss.enemies, boss.minTime, boss.maxTime) = (new[] { su2 }, new GameObject[3], 0.1f, 0.1f);
        Engine.Run(1f);
        Assert.True(GameObject.FindGameObjectsWithTag("BossWeapon").Length > 5);
    }

    /// <summary>At no health, an enemy hitting the boss after the repeat-damage period triggers its death.</summary>
    [Fact]
    public void BossHealthAtZeroDiesOnTheNextEnemyHit()
    {
        GameObject prefab = Engine.Prefab("Boss");
        prefab.AddComponent<BoxCollider2D>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<Animator>();
        BossHealth health = prefab.AddComponent<BossHealth>();
        (health.health, health.healthBar) = (0, prefab.AddComponent<SpriteRenderer>());
        GameObject boss = Object.Instantiate(prefab);
        // 2.1 s passes the repeat-damage period before the enemy appears, and the hit within the
        // next 0.05 s fires the Die trigger.
        Engine.Run(2.1f);
        new GameObject("Enemy", typeof(BoxCollider2D)).tag = "Enemy";
        Engine.Run(0.05f);
        Assert.Equal("Die", boss.GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void DuringTheFightOnlyBossKillPowerUpsDrop()
    {
        Load(Top, Top);
        // With timePowerUp at 0.6 s, no KillBoss has dropped by 0.7 s, but one exists by 1.4 s.
        ObstacleController._static.timePowerUp = 0.6f;
        Level.Run(0.7f);
        Assert.Null(GameObject.FindGameObjectWithTag("KillBoss"));
        Level.Run(0.7f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("KillBoss"));
    }

    /// <summary>Each hit takes health; at 0 the boss dies (Boss4 after its 1 s die clip) and completes the level.</summary>
    [Theory]
    [InlineData(BossType.Boss1, false, "get_hurt")]
    [InlineData(BossType.Boss4, true, "run_get_hurt")]
    public void GetHurtUntilDeathCompletesTheLevel(BossType type, bool boss4, string hurt)
    {
        Load(Top, Top, b =>
        {
            b.GetComponent<BossHealth>().health = 10;
            b.GetComponent<BossController>().bossType = type;
            b.GetComponent<BossController>().isBoss4 = boss4;
            b.GetComponent<BossController>().objShoot = Level.Make("Claw", Vector3.zero, b.transform);
        });
        Level.Run(1.2f);
        BossController boss = Boss;
        BossHealth life = boss.GetComponent<BossHealth>();
        // 10 − 4 leaves 6. Track 2 then shows the hurt clip, whose name differs for Boss4.
        boss.GetHurt(4);
        Assert.Equal(6, life.health);
        Assert.Equal(0.06f, life.healthBar.transform.localScale.x, 3);
        Assert.Equal(hurt, boss.skeletonAnimation.state.GetCurrent(2).Name);
        // Two hits of 8 take the health from 6 to −2, so it does not stop at zero.
        boss.GetHurt(8);
        boss.GetHurt(8);
        Assert.Equal(-2, life.health);
        // Boss1 completes the level at once, and BossDie appears on the next frame. Boss4 stays
        // for its 1 s die clip and is destroyed only after it. Both cases end with the level
        // complete and Finish spawned.
        Assert.Equal(!boss4, ObstacleController._static.completeGame);
        Engine.Step();
        Assert.Equal(boss4, boss != null);
        Assert.Equal(!boss4, GameObject.Find("BossDie(Clone)") != null);
        Level.Run(1f);
        Assert.True(boss == null);
        Assert.True(ObstacleController._static.completeGame);
        Assert.NotNull(GameObject.Find("Finish(Clone)"));
    }

    [Theory]
    [InlineData(typeof(DesTroyArrow), 92, false)]
    [InlineData(typeof(DestroyBeo), 92, false)]
    [InlineData(typeof(SkinFly), 95, true)]
    public void SkillsHurtTheBoss(Type skill, float health, bool stays)
    {
        // DesTroyArrow and DestroyBeo leave the boss at 92 and are deactivated, while SkinFly
        // leaves it at 95 and stays active.
        Load(Top, Top);
        Level.Run(1.2f);
        GameObject hit = new GameObject("Skill", typeof(CircleCollider2D), typeof(Animation), skill);
        hit.GetComponent<CircleCollider2D>().isTrigger = true;
        hit.transform.position = Boss.transform.position;
        Engine.Run(0.05f);
        Assert.Equal(health, Boss.GetComponent<BossHealth>().health);
        Assert.Equal(stays, hit.activeSelf);
    }

    /// <summary>The waypoint AIs hold at a point for its wait, then go to a next one, attacking from 2 s on.</summary>
    [Theory]
    [InlineData(typeof(BossAI2))]
    [InlineData(typeof(BossAI3))]
    public void WaypointBossWalksItsPathAndAttacks(Type ai)
    {
        Transform a = null, b = null;
        Load(Top, Top, boss =>
        {
            a = Level.Make("A", Top).transform;
            b = Level.Make("B", new Vector3(2, 2, 0)).transform;
            boss.GetComponent<BossController>().checkGround = true;
            dynamic walker = boss.GetComponent(ai);
            walker.posCenter = a;
            // Point 0 leads on to point 1 and point 1 back to point 0. Only point 1 waits, for 5
            // s.
            walker.pathMove = new List<PathAIMove>
            {
                new PathAIMove { posMove = a, canNextMove = new[] { 1 } },
                new PathAIMove { posMove = b, canNextMove = new[] { 0 }, wait = true, timeWait = 5 }
            };
        }, ai);
        // At 2.9 s the boss is still at a and track 1 is empty. By 3.2 s it stands at b and track
        // 1 plays attack.
        Level.Run(2.9f);
        Assert.Equal(a.position, Boss.transform.position);
        Assert.Null(Boss.skeletonAnimation.state.GetCurrent(1));
        Level.Run(0.3f);
        Assert.Equal(b.position, Boss.transform.position);
        Assert.Equal("attack", Boss.skeletonAnimation.state.GetCurrent(1).Name);
    }

    /// <summary>SoudBoss cries at once and every 10 s, SetscaleBoss scales the boss, MoreBoss sends another at 30 s.</summary>
    [Fact]
    public void MoreBossSendsASecondCryingBossAt30s()
    {
        // After 1.1 s the cry is heard and the boss is scaled. The clip is cleared so the next cry
        // can be seen after 10 s, and by about 30 s a second Boss-tagged object exists.
        Load(Top, Top, b =>
        {
            b.AddComponent<SoudBoss>();
            b.AddComponent<SetscaleBoss>().scale = new Vector3(2, 2, 1);
            Level.Make("More", Vector3.zero, null, typeof(MoreBoss)).GetComponent<MoreBoss>().Boss = b;
        });
        Level.Run(1.1f);
        AudioSource sfx = Object.FindObjectOfType<SoundController>().audioSources[0];
        Assert.Equal("BossBrid", sfx.lastOneShot.name);
        Assert.Equal(2, Boss.transform.localScale.x);
        sfx.PlayOneShot(null);
        Level.Run(10f);
        Assert.Equal("BossBrid", sfx.lastOneShot.name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Boss"));
        Level.Run(19f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Boss").Length);
    }
}
