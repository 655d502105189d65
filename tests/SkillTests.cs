/*
 * Checks the hero's skills, skins and flashes in the level, which the constructor loads for each
 * test. Put builds a tagged trigger object, placed on the hero unless a position is given. Pickup
 * clones one onto the hero so it is collected. SendBird puts a pooled enemy at y 9 above the hero.
 * Tests then run frames and check tags, the progress bar and PlayerController state.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Character skills.</summary>
[Collection("Engine")]
public class SkillTests
{
    public SkillTests()
    {
        Engine.Reset();
        Level.Register();
        // Customize is static; other test classes set it back to null. Here every built level gets
        // timeEnemy and timePowerUp set to 1000.
        Level.Customize = c => c.GetComponent<ObstacleController>().timeEnemy = c.GetComponent<ObstacleController>().timePowerUp = 1000;
        SceneManager.LoadScene(Level.Scene);
    }

    static GameObject Hero => PlayerController.Static.gameObject;

    static GameObject Put(string tag, Vector3? at, params Type[] components)
    {
        GameObject go = Engine.Prefab(tag);
        go.tag = tag;
        // With no position the object lands where the hero stands, so its trigger overlaps the
        // hero at once.
        go.transform.position = at ?? Hero.transform.position;
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    static GameObject Pickup(string tag)
    {
        // The tests watch the clone, not Put's object, turn inactive once collected.
        return Object.Instantiate(Put(tag, null));
    }

    static GameObject SendBird()
    {
        // Takes an object from the second enemy entry, places it at the hero's x and y 9, and
        // activates it.
        GameObject bird = Object.FindObjectOfType<GenEnemyController>().listEnemy[1].GetObjWithPos();
        bird.transform.position = new Vector3(Hero.transform.position.x, 9f, 0);
        bird.SetActive(true);
        return bird;
    }

    [Fact]
    public void FirePickupLightsTheFireBoxUntilItsBarRunsOut()
    {
        Engine.Step();
        GameObject fire = Pickup("Fire");
        Engine.Run(0.1f);
        Assert.False(fire.activeSelf);
        Assert.NotNull(GameObject.FindGameObjectWithTag("ChecBoxFire"));
        Assert.True(UI_InGame._static.progressBar.fire.enabled);
        // The fire box must be gone 5.3 s after the pickup.
        Engine.Run(5.2f);
        Assert.Null(GameObject.FindGameObjectWithTag("ChecBoxFire"));
    }

    /// <summary>Each pickup sets its skill; shuriken and lighting (on Player3) show their object.</summary>
    [Theory]
    [InlineData("Shuriken", "CheckBoxShuriken")]
    [InlineData("Lighting", "Lightning")]
    [InlineData("Ice", null)]
    [InlineData("TimeSlow", null)]
    [InlineData("Shadown", null)]
    public void PickupsGiveTheirSkill(string tag, string shown)
    {
        SkinManager.Static.isPlayer3 = true;
        SkinManager.Static.ParticlePlayer3 = new[] { new GameObject("Lightning") };
        Engine.Step();
        GameObject item = Pickup(tag);
        Engine.Run(0.1f);
        Assert.False(item.activeSelf);
        // The flag is read by reflection as "is" + tag + "Indicator", e.g. isIceIndicator.
        // Lighting also needs isPlayer3 and a Lightning object so GameObject.Find can see it.
        Assert.True((bool)typeof(SkinManager).GetField("is" + tag + "Indicator").GetValue(SkinManager.Static));
        Assert.True(shown == null || GameObject.Find(shown) != null);
    }

    [Fact]
    public void HeroBreaksTheIceOnContact()
    {
        GameObject ice = Object.Instantiate(Put("SkillIce", null, typeof(IceSkillRender)));
        Engine.Run(0.1f);
        Assert.False(ice.activeSelf);
    }

    /// <summary>The fly skin kills the enemy coming at the hero, until its bar runs out.</summary>
    [Fact]
    public void FlySkinGuardsTheHeroForItsTime()
    {
        SkinPlayer1 skin = Hero.AddComponent<SkinPlayer1>();
        // The fly skin sits at y -1.5 with radius 1. At 2 s the bird must be gone and the hero
        // alive; by 5.5 s the skin is gone.
        skin.skinFly = Put("SkinFly", new Vector3(-3.8f, -1.5f, 0), typeof(Animation), typeof(SkinFly));
        skin.skinFly.GetComponent<CircleCollider2D>().radius = 1;
        Engine.Step();
        Pickup("Fly");
        GameObject bird = SendBird();
        Engine.Run(2f);
        Assert.True(UI_InGame._static.progressBar.butterfly.enabled);
        Assert.NotNull(GameObject.FindGameObjectWithTag("SkinFly"));
        Assert.False(bird.activeSelf);
        Assert.False(PlayerController.Static.playDie);
        Engine.Run(3.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("SkinFly"));
    }

    [Fact]
    public void TomShootsAnArrowAtTheEnemyOnTapWhichHidesAfter1_2s()
    {
        SkinTom tom = Hero.AddComponent<SkinTom>();
        // One pooled arrow at speed 5. At 1.1 s after the tap the arrow exists and the bird is
        // gone; at 1.3 s the arrow is hidden, bracketing 1.2 s.
        tom.SkillTom = Level.Pool(Put("Arrow", new Vector3(-3.8f, -2.5f, 0), typeof(Arrow), typeof(DesTroyArrow)), 1);
        tom.SkillTom.preObj.GetComponent<Arrow>().speed = 5;
        Engine.Step();
        Pickup("SkillConTom");
        GameObject bird = SendBird();
        Input.Press(KeyCode.Mouse0);
        Engine.Run(1.1f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Arrow"));
        Assert.False(bird.activeSelf);
        Assert.False(PlayerController.Static.playDie);
        Engine.Run(0.2f);
        Assert.Null(GameObject.FindGameObjectWithTag("Arrow"));
    }

    /// <summary>Beo's skill goes out from the wall the hero stands on, toward the other.</summary>
    [Theory]
    [InlineData(-3.8f, "BeoRight")]
    [InlineData(3.8f, "BeoLeft")]
    public void BeoSkillGoesTowardTheOtherWall(float x, string skill)
    {
        // A hero at x -3.8 gets BeoRight and one at 3.8 gets BeoLeft. The other side must stay
        // unused, and the shown skill is gone 1.3 s after the tap.
        Hero.transform.position = new Vector3(x, -3.6f, 0);
        SkillConBeo beo = Hero.AddComponent<SkillConBeo>();
        beo.LeftSkillConBeo = Level.Pool(Put("BeoLeft", Vector3.zero, typeof(DestroyBeo)), 1);
        beo.RightSkillConBeo = Level.Pool(Put("BeoRight", Vector3.zero, typeof(DestroyBeo)), 1);
        Engine.Step();
        Pickup("SkillConBeo");
        Engine.Step();
        Input.Press(KeyCode.Mouse0);
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.FindGameObjectWithTag(skill));
        Assert.Null(GameObject.FindGameObjectWithTag(skill == "BeoLeft" ? "BeoRight" : "BeoLeft"));
        Engine.Run(1.2f);
        Assert.Null(GameObject.FindGameObjectWithTag(skill));
    }

    /// <summary>A lighting flash fades from its start intensity and is destroyed at 0, in the same time at any frame rate.</summary>
    [Theory]
    [InlineData(typeof(lightScript), 60, 24)]
    [InlineData(typeof(lightScript), 30, 12)]
    [InlineData(typeof(lightScriptLong), 60, 67)]
    [InlineData(typeof(lightScriptLong), 30, 34)]
    public void LightingFlashFadesOut(Type script, int fps, int frames)
    {
        GameObject flash = new GameObject("Flash", typeof(Light), script);
        for (int i = 1; i < frames; i++)
            Engine.Step(1f / fps);
        // Unity's overloaded equality reports a destroyed object as null. Traced: lightScript
        // lasts 24 frames at 60 fps and 12 at 30, both 0.4 s. lightScriptLong lasts 67 and 34
        // frames, about 1.12 s and 1.13 s.
        Assert.True(flash != null);
        Engine.Step(1f / fps);
        Assert.True(flash == null);
    }

    /// <summary>Ghosts trail the hero in the air, and on the ground only with fast speed.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GhostTrailFollowsTheAirborneHero(bool fast)
    {
        if (fast)
            Pickup("FastSpeed");
        // Without FastSpeed no ghost appears on the ground in 0.3 s. After the tap, a ghost must
        // exist 0.2 s later in both cases.
        Level.Run(0.3f);
        Assert.Equal(fast, GameObject.Find("Player Ghost") != null);
        Input.Press(KeyCode.Mouse0);
        Level.Run(0.2f);
        Assert.NotNull(GameObject.Find("Player Ghost"));
    }
}
