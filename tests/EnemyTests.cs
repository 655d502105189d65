/*
 * Loads the level scene with one enemy kind as the spawner's only pool. Tests check how pooled
 * enemies and hazards move, attack and die, and whether they leave coins or effects. Others check
 * how pools grow and how enemies take the map's skin. Load, Dying and Enemies build that setup,
 * setting by reflection the fields only some kinds declare, so one Load serves every kind. Some
 * tests make enemies directly and step the engine themselves, without a level.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Enemies and hazards from pools, their moves, attacks and deaths; pools growing.</summary>
[Collection("Engine")]
public class EnemyTests
{
    public EnemyTests()
    {
        Engine.Reset();
        Level.Register();
    }

    /// <summary>
    /// The first pool of the level's enemy spawner, which after Load holds the tested kind.
    /// </summary>
    static ObjPool Enemies => ObstacleController._static.GetComponent<GenEnemyController>().listEnemy[0];

    static bool AnyActive(List<GameObject> list) => list.Exists(g => g.activeSelf);

    /// <summary>
    /// Sets the kind's effectPool field, if it has one, to the prefab's ObjectEffectPool. It then
    /// wraps the prefab in a pool with haveEffect on and the Effect prefab as its effect object.
    /// </summary>
    static ObjPool Dying(GameObject prefab, Type kind)
    {
        kind.GetField("effectPool")?.SetValue(prefab.GetComponent(kind), prefab.GetComponent<ObjectEffectPool>());
        ObjPool pool = Level.Pool(prefab);
        pool.haveEffect = true;
        pool.effectObj = Engine.Prefab("Effect");
        return pool;
    }

    /// <summary>
    /// The enemy prefab starts at (x, 5). GetField returns null for kinds without CoinAttack or
    /// weaponEnemy, so ?. skips those sets. The bird test lowers timeEnemy to 0.5 and then sees
    /// more than one pooled bird active.
    /// </summary>
    static GameObject Load(Type kind, float x, float timeEnemy = 100f)
    {
        Level.Customize = c =>
        {
            c.GetComponent<ObstacleController>().timeEnemy = timeEnemy;
            GameObject prefab = Level.Item(kind.Name, "Enemy", new Vector3(x, 5f, 0), kind, typeof(ObjectEffectPool), typeof(SkeletonAnimation), typeof(Animator));
            prefab.AddComponent<QuestItem>().target = TargetQuest.Enemy;
            GameObject coin = Engine.Prefab("CoinAttack");
            coin.AddComponent<Animator>();
            kind.GetField("CoinAttack")?.SetValue(prefab.GetComponent(kind), Level.Pool(coin, 1));
            kind.GetField("weaponEnemy")?.SetValue(prefab.GetComponent(kind), Dying(Level.Item("Weapon", "Home", Vector3.zero, typeof(WeponMonkey), typeof(ObjectEffectPool)), typeof(WeponMonkey)));
            c.GetComponent<GenEnemyController>().listEnemy = new List<ObjPool> { Dying(prefab, kind) };
        };
        SceneManager.LoadScene(Level.Scene);
        // One enemy is taken from the pool and activated by hand, so the test does not wait on the
        // spawner.
        GameObject go = Enemies.GetObjWithPos();
        go.SetActive(true);
        Level.Run(0.05f);
        return go;
    }

    [Fact]
    public void PooledBirdsAttackAndDieToAnAirborneHero()
    {
        // A single enemy-kill quest, whose process the bird's death should raise to 1.
        QuestManager.AddQuest(new List<QuestInfo> { new QuestInfo("E", TargetQuest.Enemy, 1, 0, 0, 0) }, 1);
        GameObject bird = Load(typeof(Bird), 3.8f, 0.5f);
        Level.Run(3f);
        Assert.True(bird.GetComponent<Animator>().GetBool("BirdRight"));
        Assert.True(Enemies.ListObjPool.FindAll(b => b.activeSelf).Count > 1);
        // The mouse button is held while the bird is moved onto the hero. The bird then ends
        // inactive, its coin shows Point, a death effect plays and PlayerController.health reads
        // 0.
        Input.Press(KeyCode.Mouse0);
        Level.Run(0.2f);
        bird.transform.position = PlayerController.Static.transform.position;
        Level.Run(0.05f);
        Animator coin = bird.GetComponent<Bird>().CoinAttack.ListObjPool[0].GetComponent<Animator>();
        Assert.True(!bird.activeSelf && coin.gameObject.activeSelf && coin.lastPlayed == "Point");
        Assert.True(AnyActive(Enemies.ListEffectObjPool));
        Assert.Equal(1, QuestManager.getQuest(0).process);
        Assert.Equal(0, PlayerController.health);
    }

    /// <summary>
    /// coin is whether the kind leaves an active coin, and effect is whether its pool's death
    /// effect plays. Only the Arrow case deactivates the enemy.
    /// </summary>
    [Theory]
    [InlineData(typeof(Bee), "SkillPlayer", true, true)]
    [InlineData(typeof(OcSen), "SkillPlayer", true, false)]
    [InlineData(typeof(RabbitTrigger), "SkinFly", true, false)]
    [InlineData(typeof(MonkeyEnemy), "SkillPlayer", false, true)]
    [InlineData(typeof(Raven), "Arrow", false, true)]
    public void SkillsKillEnemies(Type kind, string skill, bool coin, bool effect)
    {
        GameObject enemy = Load(kind, 0f);
        // The skill starts 2 units below the enemy, with speed 20.
        GameObject hit = Level.Make(skill, enemy.transform.position + new Vector3(0, -2f, 0), null, typeof(CircleCollider2D), typeof(Arrow));
        hit.GetComponent<Arrow>().speed = 20f;
        hit.tag = skill;
        if (skill == "Arrow")
            hit.AddComponent<DesTroyArrow>();
        Level.Run(0.2f);
        ObjPool coins = (ObjPool)kind.GetField("CoinAttack")?.GetValue(enemy.GetComponent(kind));
        Assert.Equal(coin, coins != null && AnyActive(coins.ListObjPool));
        Assert.Equal(effect, AnyActive(Enemies.ListEffectObjPool));
        Assert.Equal(skill != "Arrow", enemy.activeSelf);
    }

    [Theory]
    [InlineData(4f, -6.6f)]
    [InlineData(0f, 6.6f)]
    public void BeesHoldTwoSecondsThenDiveAcross(float x, float targetX)
    {
        // The bee holds at its start for 1.9 s. One at x 4 then dives toward x -6.6, and one at 0
        // toward 6.6, both toward y -10.
        Bee bee = Load(typeof(Bee), x).GetComponent<Bee>();
        bee.speedAttack = 5f;
        Level.Run(1.9f);
        Assert.Equal(new Vector3(x, 5f, 0), bee.transform.position);
        Level.Run(0.5f);
        Assert.Equal(new Vector2(targetX, -10f), bee.target);
        Assert.True(bee.transform.position.y < 5f);
    }

    [Fact]
    public void MonkeysThrowOneWeaponThatBreaksAfterTwoSeconds()
    {
        MonkeyEnemy monkey = Load(typeof(MonkeyEnemy), 0f).GetComponent<MonkeyEnemy>();
        monkey.spawnWeapon = monkey.transform;
        // Two Attack triggers one frame apart still leave a single active weapon.
        for (int i = 0; i < 2; i++)
        {
            Level.Make("Attack", monkey.transform.position, null, typeof(CircleCollider2D)).tag = "Attack";
            Level.Run(0.05f);
        }
        Assert.Equal("attack", monkey.skeletonAnimation.state.GetCurrent(0).Name);
        GameObject weapon = Assert.Single(monkey.weaponEnemy.ListObjPool, w => w.activeSelf);
        // After 2 s the weapon is inactive and its death effect plays.
        Level.Run(2f);
        Assert.False(weapon.activeSelf);
        Assert.True(AnyActive(monkey.weaponEnemy.ListEffectObjPool));
    }

    [Fact]
    public void HazardsHomeBurstOrStop()
    {
        Load(typeof(Bee), 0f);
        GameObject su1 = Level.Make("Su1", Vector3.zero, null, typeof(CircleCollider2D), typeof(Su1));
        su1.GetComponent<CircleCollider2D>().isTrigger = true;
        su1.GetComponent<Su1>().speedAttack = 10f;
        GameObject burst = Level.Make("NewSu", Vector3.zero);
        burst.SetActive(false);
        NewSu su = burst.AddComponent<NewSu>();
        su.manhVo = Engine.Prefab("TrungVo");
        su.manhVo.tag = "BossWeapon";
        su.manhVo.AddComponent<TrungVo>();
        burst.SetActive(true);
        BoXuong bone = Level.Make("BoXuong", new Vector3(0, 5f, 0), null, typeof(Animator), typeof(BoXuong)).GetComponent<BoXuong>();
        bone.timeStop = 1f;
        // By 1.5 s the Su1 is destroyed, the NewSu burst has left three BossWeapon pieces, and the
        // bone is attacking. A second later the bone has stopped below 5 and the pieces are gone,
        // and by 4.1 s the bone is inactive.
        Level.Run(1.5f);
        Assert.True(su1 == null);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("BossWeapon").Length);
        Assert.True(bone.GetComponent<Animator>().GetBool("Attack"));
        float y = bone.transform.position.y;
        Level.Run(1f);
        Assert.True(y == bone.transform.position.y && y < 5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BossWeapon"));
        Level.Run(1.6f);
        Assert.False(bone.gameObject.activeSelf);
    }

    [Fact]
    public void RabbitsWalkAtTheirSpeedAtAnyFrameRate()
    {
        GameObject rabbit = new GameObject("Rabbit", typeof(Rigidbody2D), typeof(Rabbit));
        // One 30 fps step still gives a speed of 4, so the speed does not depend on frame time.
        Engine.Step(1f / 30f);
        Assert.Equal(4f, Mathf.Abs(rabbit.GetComponent<Rigidbody2D>().velocity.x), 3);
    }

    [Fact]
    public void VerticalEnemiesStartLeftCentreOrRight()
    {
        // Twenty copies give the three start columns, -1, 0 and 1, room to all appear.
        GameObject[] enemies = Array.ConvertAll(new int[20], i => new GameObject("Vertical", typeof(MeshRenderer), typeof(VerticalMovementEnemy)));
        Engine.Step();
        Assert.Equal(new HashSet<float> { -1f, 0f, 1f }, new HashSet<float>(Array.ConvertAll(enemies, e => e.transform.position.x)));
    }

    [Fact]
    public void PoolsGrowWhenEveryEntryIsBusy()
    {
        // A pool of one: while its only entry is active, a second object is made. Once the first
        // is free it is handed out again, leaving two entries.
        ObjPool pool = Level.Pool(Engine.Prefab("P"), 1);
        pool.InitObj(null);
        GameObject first = pool.GetObjWithPos();
        first.SetActive(true);
        Assert.NotSame(first, pool.GetObjWithPos());
        first.SetActive(false);
        Assert.Same(first, pool.GetObjWithPos());
        Assert.Equal(2, pool.ListObjPool.Count);
    }

    [Fact]
    public void EnemiesTakeTheSkinOfTheLevelsMap()
    {
        Level.Customize = c =>
        {
            c.GetComponent<GenEnemyController>().mapType = MapType.Map3;
            // Entry 1 of the level's enemy list. With Map3, its pooled copy is expected to take
            // the third skin name, c.
            GameObject bird = c.GetComponent<GenEnemyController>().listEnemy[1].preObj;
            bird.AddComponent<SkeletonAnimation>();
            bird.AddComponent<TestInitialSkinName>().nameSkin = new[] { "a", "b", "c", "d", "e" };
        };
        SceneManager.LoadScene(Level.Scene);
        ObstacleController._static.GetComponent<GenEnemyController>().GenEnemy(1);
        Engine.Step();
        Assert.Equal("c", ObstacleController._static.GetComponent<GenEnemyController>().listEnemy[1].ListObjPool[0].GetComponent<SkeletonAnimation>().skeleton.Skin.name);
    }
}
