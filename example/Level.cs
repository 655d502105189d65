// The level scene as Unity's scene file would hold it, built from the game's own classes with
// placeholder art, and the hero's jump clips, which Unity's animation system would play.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level scene "Level1" and its prefabs.
/// </summary>
public static class Level
{
    /// <summary>
    /// The name the scene is registered under by default; Program loads the scene by this same
    /// constant, so the two always match.
    /// </summary>
    public const string Scene = "Level1";
    /// <summary>
    /// Each name becomes both a ClipsName entry and a clip of that name in the same order, so index
    /// i in one matches index i in the other.
    /// </summary>
    public static readonly string[] Sounds = { "Attack", "Bird", "BossBrid", "Buy", "Click", "Coin", "Go", "HomeScreen", "Hurt", "HurtBoss", "Jump", "Monkey", "Ocsen", "Player2", "Powerup", "Rabbit", "SkinShu", "Star" };

    /// <summary>Extra set-up run at the end of the scene's build, before it wakes.</summary>
    public static Action<GameObject> Customize;

    /// <summary>A new object with the given components, under parent when given.</summary>
    public static GameObject Make(string name, Vector3 position, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent);
        // Set after SetParent, so this is a world position whatever the parent is; with no parent
        // the object stays at the scene root.
        go.transform.position = position;
        return go;
    }

    /// <summary>A prefab of a tagged trigger object.</summary>
    public static GameObject Item(string name, string tag, Vector3 position, params Type[] components)
    {
        GameObject go = Engine.Prefab(name);
        go.tag = tag;
        go.transform.position = position;
        // Every item gets a trigger circle collider before its extra components, and Build later
        // reads it back with GetComponent, as it does to set the finish's radius.
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Only sets the prefab and the size; GenEnemyController.Awake calls InitObj on the pools in
    /// its listEnemy.
    /// </summary>
    public static ObjPool Pool(GameObject prefab, int size = 2)
    {
        return new ObjPool { preObj = prefab, maxObjPool = size };
    }

    /// <summary>Registers the level scene, under another name for another map level.</summary>
    public static void Register(string scene = Scene)
    {
        // Build runs when the named scene loads, so passing another name registers the same layout
        // under that name.
        Engine.RegisterScene(scene, Build);
    }

    static T UI<T>(string name, Transform parent) where T : Component
    {
        return Make(name, Vector3.zero, parent, typeof(T)).GetComponent<T>();
    }

    static Text[] Texts(Transform parent)
    {
        return new[] { UI<Text>("Mission1", parent), UI<Text>("Mission2", parent), UI<Text>("Mission3", parent) };
    }

    static GameObject[] Stars(Transform parent)
    {
        return new[] { Make("Star1", Vector3.zero, parent), Make("Star2", Vector3.zero, parent), Make("Star3", Vector3.zero, parent) };
    }

    static void Build()
    {
        int ground = LayerMask.NameToLayer("GroundCheck");
        foreach (float x in new[] { -4.5f, 4.5f })
        {
            // The walls sit at x = ±4.5 and are 1 wide, so their inner faces are at ±4.0. The hero
            // at x = -3.8 with a 0.8 box reaches -4.2, overlapping the left wall by 0.2.
            GameObject wall = Make("Wall", new Vector3(x, 0, 0));
            wall.layer = ground;
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 20f);
        }

        SoundController sound = Make("SoundController", Vector3.zero).AddComponent<SoundController>();
        sound.audioSources = new[] { sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>() };
        sound.ClipsName = Sounds;
        // One AudioClip per name, in the order of Sounds, carrying only its name.
        sound.Clips = Array.ConvertAll(Sounds, s => new AudioClip { name = s });
        sound.homeScreen = sound.gameObject.AddComponent<AudioSource>();
        sound.musicBackground = sound.gameObject.AddComponent<AudioSource>();
        sound.mainMenu = sound.gameObject.AddComponent<AudioSource>();
        sound.ShowBoss = sound.gameObject.AddComponent<AudioSource>();
        sound.completeGame = sound.gameObject.AddComponent<AudioSource>();
        sound.doublekill = sound.gameObject.AddComponent<AudioSource>();
        Make("Ads", Vector3.zero, null, typeof(ManageGameAds));
        Make("Analytics", Vector3.zero, null, typeof(GoogleAnalyticsV3));
        Make("Rate", Vector3.zero, null, typeof(MNUseExample));
        Make("Distance", Vector3.zero).tag = "Distance";
        Make("CheckBoxFire", Vector3.zero).tag = "ChecBoxFire";
        Make("CheckBoxShuriken", Vector3.zero).tag = "CheckBoxShuriken";

        // The hero on the left wall.
        GameObject hero = Make("Player", new Vector3(-3.8f, -3.6f, 0), null, typeof(SkeletonAnimation), typeof(Animation), typeof(PlayerController), typeof(SkeletonGhostWild), typeof(SkinManager));
        hero.tag = "Player";
        // 0.8 wide, matching player.radius below.
        hero.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        PlayerController player = hero.GetComponent<PlayerController>();
        player.radius = 0.8f;
        player.RadiusMagnet = 5f;
        player.shieldParticle = Make("Shield", Vector3.zero, hero.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        player.x2CoinParticle = Make("X2Coin", Vector3.zero, hero.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        player.magnetParticle = Make("Magnet", Vector3.zero, hero.transform);
        hero.GetComponent<SkinManager>().isPlayer0 = true;

        // The blast sits on the hero's line at y = -3.6, in the middle. Its radius-3 trigger
        // covers x from -3 to 3, the space between the walls, but not the hero's resting spots at
        // ±3.8.
        GameObject blast = Make("SonicBlast", new Vector3(0, -3.6f, 0), null, typeof(SonicBlast));
        blast.AddComponent<CircleCollider2D>().isTrigger = true;
        // GetComponent finds the collider just added, which is the blast's only CircleCollider2D.
        blast.GetComponent<CircleCollider2D>().radius = 3f;

        // Prefabs: coins in a row, a bird with its coin drop and death effect, power-ups, the finish.
        GameObject coinAttack = Engine.Prefab("CoinAttack");
        coinAttack.AddComponent<Animator>();
        GameObject effect = Engine.Prefab("Effect");
        // The bird starts on the right wall at y = 9, like every spawned item here, and its
        // QuestItem counts it toward Enemy quests.
        GameObject bird = Item("Bird", "Enemy", new Vector3(3.8f, 9f, 0), typeof(treeTranslate), typeof(Animator), typeof(Bird), typeof(QuestItem), typeof(ObjectEffectPool));
        bird.GetComponent<QuestItem>().target = TargetQuest.Enemy;
        // The bird's coin drop uses a pool of one.
        bird.GetComponent<Bird>().CoinAttack = Pool(coinAttack, 1);
        bird.GetComponent<Bird>().birdLeft = true;
        // The bird's own ObjectEffectPool, added by Item above.
        bird.GetComponent<Bird>().effectPool = bird.GetComponent<ObjectEffectPool>();
        GameObject coins = Engine.Prefab("Coins");
        coins.transform.position = new Vector3(-3.8f, 9f, 0);
        coins.AddComponent<treeTranslate>().haveChild = true;
        List<GameObject> row = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // The coins go at y = 9, 10 and 11 on the left wall as children of coins, and row
            // collects them for treeTranslate.objChild.
            GameObject coin = Make("Coin", new Vector3(-3.8f, 9f + i, 0), coins.transform, typeof(CircleCollider2D), typeof(CoinParticle));
            coin.tag = "Coin";
            coin.GetComponent<CircleCollider2D>().isTrigger = true;
            row.Add(coin);
        }
        coins.GetComponent<treeTranslate>().objChild = row.ToArray();
        ObjPool birds = Pool(bird);
        birds.haveEffect = true;
        birds.effectObj = effect;
        birds.ListEffectObjPool = new List<GameObject>();

        GameObject controller = Make("GameController", Vector3.zero, null, typeof(SpeedController), typeof(ObstacleController), typeof(GenEnemyController));
        // A straight line from (0, 0) to (1, 1), so the curve gives back its input in that range.
        controller.GetComponent<SpeedController>().growSpeed = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        // Pool 0 is the coin row and pool 1 the birds. With two pools RandGetEnemy always
        // alternates: Random.Range(0, 1) gives 0, which becomes 1 when the previous id was 0 and
        // stays 0 when it was 1.
        controller.GetComponent<GenEnemyController>().listEnemy = new List<ObjPool> { Pool(coins), birds };
        ObstacleController obstacle = controller.GetComponent<ObstacleController>();
        obstacle.timeEnemy = 1.5f;
        obstacle.timePowerUp = 6f;
        obstacle.timeCompeleteGame = 40f;
        // Four power-ups, each in its own pool of two, all starting on the right wall at y = 9.
        obstacle.listPowerUp = new List<ObjPool>
        {
            Pool(Item("Magnet", "Magnet", new Vector3(3.8f, 9f, 0), typeof(treeTranslate))), Pool(Item("Shield", "Shield", new Vector3(3.8f, 9f, 0), typeof(treeTranslate))),
            Pool(Item("FastSpeed", "FastSpeed", new Vector3(3.8f, 9f, 0), typeof(treeTranslate))), Pool(Item("X2Coin", "X2Coin", new Vector3(3.8f, 9f, 0), typeof(treeTranslate)))
        };
        obstacle.listPower1 = new List<ObjPool> { Pool(Item("Shuriken", "Shuriken", new Vector3(3.8f, 9f, 0), typeof(treeTranslate))) };
        obstacle.completeLevel = Item("Finish", "CompleteLevel", new Vector3(0, 9f, 0), typeof(CubeEnemy));
        // A radius of 6 spans x from -6 to 6, past both walls, so the hero meets the finish from
        // either side.
        obstacle.completeLevel.GetComponent<CircleCollider2D>().radius = 6f;

        // The in-game UI.
        Transform canvas = Make("Canvas", Vector3.zero).transform;
        UI_InGame ui = Make("UI", Vector3.zero, canvas, typeof(UI_InGame)).GetComponent<UI_InGame>();
        ui.multiplierValue = 10;
        ui.slideProcessRevive = UI<Slider>("ReviveSlider", canvas);
        ui.sliderDictance = UI<Slider>("Distance", canvas);
        ui.scoreText = UI<Text>("Score", canvas);
        ui.reviveUI = Make("Revive", Vector3.zero, canvas);
        ui.pauseUI = Make("Pause", Vector3.zero, canvas);
        ui.GoiYMua = Make("BuyHint", Vector3.zero, canvas);
        // Only the game-over panel sets isGameOver; the win panel keeps the default and is the
        // only one that gets the three star objects.
        UIQuestOver over = UI<UIQuestOver>("GameOver", canvas);
        over.isGameOver = true;
        over.txtMission = Texts(over.transform);
        ui.GameoverUI = over.gameObject;
        UIQuestOver win = UI<UIQuestOver>("Win", canvas);
        win.txtMission = Texts(win.transform);
        win.starMission = Stars(win.transform);
        ui.WindUI = win.gameObject;
        ProgressBar bar = UI<ProgressBar>("ProgressBar", canvas);
        bar._ProgressBar = UI<Image>("Bar", canvas);
        bar.magnet = UI<Image>("MagnetIcon", canvas);
        bar.x2Coin = UI<Image>("X2CoinIcon", canvas);
        bar.lighting = UI<Image>("LightingIcon", canvas);
        bar.Shuriken = UI<Image>("ShurikenIcon", canvas);
        bar.Ice = UI<Image>("IceIcon", canvas);
        bar.fire = UI<Image>("FireIcon", canvas);
        bar.butterfly = UI<Image>("ButterflyIcon", canvas);
        bar.defaut = UI<Image>("DefaultIcon", canvas);
        ui.progressBar = bar;
        LoadingSceneEffect loading = Make("Fade", Vector3.zero, canvas, typeof(Image), typeof(LoadingSceneEffect)).GetComponent<LoadingSceneEffect>();
        loading.fadeSpeed = 1f;
        loading.loadingBar = Make("LoadingBar", Vector3.zero, canvas);
        loading.processBar = UI<Slider>("LoadingSlider", canvas);

        // Runs last, after every field above is set, and only when a caller has assigned
        // Customize; it receives the GameController object.
        Customize?.Invoke(controller);
    }

    /// <summary>The jump clips: after a tap the hero crosses to the other wall in 0.4 s.</summary>
    public static void PlayClips()
    {
        PlayerController player = PlayerController.Static;
        // With no hero yet, or a dying hero, there is no jump movement this frame.
        if (player == null || player.playDie)
            return;
        Vector3 p = player.transform.position;
        // The wall to head for: 3.8 when isLeft is set, -3.8 otherwise.
        float target = player.isLeft ? 3.8f : -3.8f;
        // Each frame moves the hero at most 19 × deltaTime toward the target and never overshoots.
        // At 60 frames a second that is about 0.317 a frame, so the 7.6 between the walls takes
        // 7.6 / 19 = 0.4 s, or 24 frames.
        player.transform.position = new Vector3(p.x + Math.Clamp(target - p.x, -19f * Time.deltaTime, 19f * Time.deltaTime), p.y, p.z);
    }

    /// <summary>Runs frames at 60 a second, with the clips, for the given seconds.</summary>
    public static void Run(float seconds)
    {
        // The frame count is seconds × 60, rounded, so 1/60 s gives one frame and 0.5 s gives 30.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
        {
            // The clips move the hero after the engine's frame, as Unity applies animation after
            // Update.
            Engine.Step();
            PlayClips();
        }
    }
}
