/*
 * Builds the menu scenes from code and drives them through the engine in tests. Menu.Register
 * hands one builder per scene name to Engine.RegisterScene. Each builder creates GameObjects, adds
 * components and fills their fields, and the menu builders keep what they made in Menu's static
 * fields, which tests read after Menu.Open. Click wraps a method in a short-lived component so it
 * runs during a frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scenes ("HomeScreen", "Story", "MainMenu", "Endless", "Trial0") as Unity's scene files would hold them.</summary>
public static class Menu
{
    /// <summary>
    /// Set only when the matching builder runs (story by the Story builder, the rest by
    /// BuildMainMenu), and left pointing at the last objects built until that builder runs again.
    /// </summary>
    public static MainMenu main;
    public static SettingUI settings;
    public static UIQuestControl quest;
    public static QuestControl[] levels;
    public static GameObject shopCoin;
    public static StoryGame story;

    public static void Register()
    {
        Engine.RegisterScene("HomeScreen", () =>
        {
            Common();
            new GameObject("BackKeyManager", typeof(BackKeyManager));
            // timeShow is 1 s, which is why the story test runs 1.1 s before it expects the
            // HomeScreen sound.
            new GameObject("Intro", typeof(SoundHomeScreen)).GetComponent<SoundHomeScreen>().timeShow = 1f;
        });
        Engine.RegisterScene("Story", () =>
        {
            Common();
            story = new GameObject("Story", typeof(StoryGame)).GetComponent<StoryGame>();
            // Two pages: the story test expects each to reach a fillAmount of 1 within 1.75 s, the
            // second to be active by then, and the main menu to load after both.
            story.pages = new[] { new GameObject("Page1", typeof(Image)), new GameObject("Page2", typeof(Image)) };
        });
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("Endless", Common);
        Engine.RegisterScene("Trial0", Common);
    }

    /// <summary>
    /// Builds what every registered menu scene shares: a sound controller with its audio sources
    /// and clips, and a fade object with a loading bar and a slider.
    /// </summary>
    static void Common()
    {
        GameObject go = new GameObject("SoundController");
        SoundController s = go.AddComponent<SoundController>();
        // Eight separate sources on one object: a[0] and a[1] become the effect sources, and a[2]
        // to a[7] fill the six music slots in tuple order, so changing the count means changing
        // that tuple too.
        AudioSource[] a = Enumerable.Range(0, 8).Select(i => go.AddComponent<AudioSource>()).ToArray();
        s.audioSources = new[] { a[0], a[1] };
        (s.homeScreen, s.musicBackground, s.mainMenu, s.ShowBoss, s.completeGame, s.doublekill) = (a[2], a[3], a[4], a[5], a[6], a[7]);
        s.ClipsName = Level.Sounds;
        // ConvertAll keeps the order of Level.Sounds, so Clips[i].name always equals ClipsName[i].
        s.Clips = Array.ConvertAll(Level.Sounds, n => new AudioClip { name = n });
        LoadingSceneEffect fade = new GameObject("Fade", typeof(Image), typeof(LoadingSceneEffect)).GetComponent<LoadingSceneEffect>();
        fade.fadeSpeed = 1f;
        fade.loadingBar = new GameObject("LoadingBar");
        fade.processBar = new GameObject("Slider", typeof(Slider)).GetComponent<Slider>();
    }

    /// <summary>A closed popup of type T.</summary>
    static T Popup<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static SettingUI Settings(bool inMainMenu)
    {
        SettingUI s = Popup<SettingUI>("Setting");
        s.isInMainMenu = inMainMenu;
        (s.btnMusicOn, s.btnMusicOff, s.btnFxOn, s.btnFxOff) = (new GameObject("MusicOn"), new GameObject("MusicOff"), new GameObject("FxOn"), new GameObject("FxOff"));
        return s;
    }

    /// <summary>
    /// Builds the main menu with its ad and analytics objects, the settings and quest popups, two
    /// map levels and a closed coin shop.
    /// </summary>
    static void BuildMainMenu()
    {
        Common();
        new GameObject("Ads", typeof(ManageGameAds));
        new GameObject("Analytics", typeof(GoogleAnalyticsV3));
        main = new GameObject("MainMenu", typeof(MainMenu)).GetComponent<MainMenu>();
        (main.maplevel, main.shopMenu, main.ButtonMainMenu) = (new GameObject("Map"), new GameObject("Shop"), new GameObject("Buttons"));
        settings = Settings(true);
        main.SettingUI = settings.gameObject;
        quest = Popup<UIQuestControl>("Quest");
        quest.txtMission = new[] { new GameObject("M1", typeof(Text)).GetComponent<Text>(), new GameObject("M2", typeof(Text)).GetComponent<Text>() };
        quest.starMission = new[] { new GameObject("S1"), new GameObject("S2"), new GameObject("S3") };
        quest.levelText = new GameObject("LevelText", typeof(Text)).GetComponent<Text>();
        // Levels numbered 1 and 2 go to indexes 0 and 1, which is why tests use levels[level - 1];
        // each is parented to the map and shares the one quest popup.
        levels = new[] { 1, 2 }.Select(i =>
        {
            QuestControl level = new GameObject("Level" + i, typeof(QuestControl)).GetComponent<QuestControl>();
            level.transform.SetParent(main.maplevel.transform);
            (level.questPopup, level.numberMap, level.sceneName) = (quest, i, "Level" + i);
            // Two quests per level: the quest test expects the popup's second mission text to read
            // "Finish i", and the first quest, "Collect coins i", to be the one a coin advances
            // once the level is playing.
            level.listQuest = new List<QuestInfo> { new QuestInfo("Collect coins " + i, TargetQuest.Coin, 10, 0, 5, 0), new QuestInfo("Finish " + i, TargetQuest._completeLevel, 1, 0, 5, 0) };
            return level;
        }).ToArray();
        shopCoin = Popup<ShopCoin>("ShopCoin").gameObject;
    }

    /// <summary>Loads the home screen, then the given scene, as the game starts, and runs its first frame.</summary>
    public static void Open(string scene = "MainMenu")
    {
        SceneManager.LoadScene("HomeScreen");
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Calls a button's method inside a frame, as Unity's event system does.</summary>
    public static void Click(Action click)
    {
        // The Tap's Update calls the action on the next step and then destroys its own object, so
        // each Click runs its action once.
        new GameObject("Tap").AddComponent<Tap>().click = click;
        Engine.Step();
    }

    class Tap : MonoBehaviour
    {
        public Action click;

        void Update()
        {
            click();
            Destroy(gameObject);
        }
    }
}

/// <summary>Story, main menu buttons, quest popup, settings, music per scene.</summary>
[Collection("Engine")]
public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from Engine.Reset with the
    /// menu scenes, the default level scene and "Level2" registered, and with Level.Customize
    /// cleared because it is static and other test classes set it.
    /// </summary>
    public MenuTests()
    {
        Engine.Reset();
        Menu.Register();
        Level.Register();
        Level.Register("Level2");
        Level.Customize = null;
    }

    /// <summary>
    /// First of the two effect sources; tests clear and read its lastOneShot to learn which effect
    /// played, if any.
    /// </summary>
    static AudioSource Sfx => SoundController.Instance.audioSources[0];

    [Fact]
    public void MoveSampleSwingsTwoUnitsRightAndBack()
    {
        Transform sample = new GameObject("Sample", typeof(MoveSample)).transform;
        // The expected path: near 0 at 0.15 s, 2 at 1.15 s and 0 again at 2.15 s; the precision
        // argument 1 compares to one decimal place.
        Engine.Run(0.15f);
        Assert.True(sample.position.x < 0.01f);
        Engine.Run(1f);
        Assert.Equal(2f, sample.position.x, 1);
        Engine.Run(1f);
        Assert.Equal(0f, sample.position.x, 1);
    }

    [Fact]
    public void StoryShowsItsPagesThenOpensTheMainMenu()
    {
        SceneManager.LoadScene("HomeScreen");
        Engine.Run(1.1f);
        Assert.Equal("HomeScreen", Sfx.lastOneShot.name);
        SceneManager.LoadScene("Story");
        Engine.Run(1.75f);
        Assert.Equal(1f, Menu.story.pages[0].GetComponent<Image>().fillAmount, 3);
        Assert.True(Menu.story.pages[1].activeSelf);
        Engine.Run(1.75f);
        Assert.Equal(1f, Menu.story.pages[1].GetComponent<Image>().fillAmount, 3);
        Assert.Equal("Story", Application.loadedLevelName);
        Engine.Run(6f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(SoundController.Instance.mainMenu.isPlaying);
    }

    [Fact]
    public void SkipOpensTheMainMenu()
    {
        Menu.Open("Story");
        Menu.story.LoadNextScreen();
        Engine.Run(0.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ShopAndPlaySwitchBetweenShopAndMap()
    {
        Menu.Open();
        Menu.main.OnButtonClick("ShopPlayer");
        Assert.False(Menu.main.maplevel.activeSelf);
        Assert.True(Menu.main.shopMenu.activeSelf);
        Assert.True(LevelsMap.IsMouseLocked);
        // Set to NextMap first so the last assertion shows that Play puts it back to None.
        ChangeScenesEvent.eventchange = EventChange.NextMap;
        Menu.main.OnButtonClick("Play");
        Assert.True(Menu.main.maplevel.activeSelf);
        Assert.False(Menu.main.shopMenu.activeSelf);
        Assert.False(LevelsMap.IsMouseLocked);
        Assert.Equal(EventChange.None, ChangeScenesEvent.eventchange);
    }

    [Fact]
    public void SettingOpensSettingsWithBannerAndOkClosesThem()
    {
        Menu.Open();
        Menu.main.OnButtonClick("Setting");
        Assert.True(Menu.settings.gameObject.activeSelf);
        Assert.True(BannerView.Latest.IsVisible);
        Menu.main.OnButtonClick("Ok");
        Assert.False(Menu.settings.gameObject.activeSelf);
        Assert.False(BannerView.Latest.IsVisible);
    }

    [Theory]
    [InlineData("Back", 0, "HomeScreen")]
    [InlineData("Endless", 0, "MainMenu")]
    [InlineData("Endless", 1, "Endless")]
    public void SceneButtonsLoadTheirScene(string button, int endless, string scene)
    {
        // With Endless at 0 the Endless button keeps the main menu loaded; with 1 it loads the
        // Endless scene.
        PlayerPrefs.SetInt("Endless", endless);
        Menu.Open();
        Menu.main.OnButtonClick(button);
        Engine.Run(0.5f);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    /// <summary>A map level opens the popup on its number, missions and stars, and Start plays its scene with its quests.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void MapLevelOpensTheQuestPopupAndStartsIt(int level)
    {
        // Unlocked first, because AcceptQuest is expected to lock the map mouse.
        LevelsMap.SetLockMouse(false);
        Menu.Open();
        // The saved star count equals the level number, so level 1 lights only the first star and
        // level 2 the first two, as the star assertion spells out.
        PlayerPrefs.SetInt("QuestMap" + level + "Star", level);
        Menu.levels[level - 1].AcceptQuest();
        Assert.True(Menu.quest.gameObject.activeSelf);
        Assert.True(LevelsMap.IsMouseLocked);
        Assert.Equal("Level : " + level, Menu.quest.levelText.text);
        Assert.Equal("Finish " + level, Menu.quest.txtMission[1].text);
        Assert.Equal(new[] { true, level == 2, false }, Menu.quest.starMission.Select(s => s.activeSelf));
        Assert.Equal("Level" + level, GoogleAnalyticsV3.instance.LastScreen);
        Menu.Click(Menu.quest.StartGame);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Engine.Run(0.5f);
        Assert.Equal("Level" + level, Application.loadedLevelName);
        Assert.Equal(level, QuestManager.numberQuest);
        // A coin on the hero advances the first quest's process to 1 within 0.05 s.
        PlayTests.Coin(0f);
        Engine.Run(0.05f);
        Assert.Equal("Collect coins " + level, QuestManager.getQuest(0).nameQuest);
        Assert.Equal(1, QuestManager.getQuest(0).process);
    }

    [Theory]
    [InlineData(0, "000")]
    [InlineData(1, "100")]
    [InlineData(3, "111")]
    [InlineData(4, "100")]
    public void QuestPopupLightsTheSavedStars(int stars, string lit)
    {
        Menu.Open();
        // ShowStar(1) runs before the saved count is read, so the 0 row also checks that
        // AcceptQuest replaces whatever that call showed; a saved 4 lights one star, as 1 does.
        Menu.quest.ShowStar(1);
        PlayerPrefs.SetInt("QuestMap2Star", stars);
        Menu.levels[1].AcceptQuest();
        Assert.Equal(lit, string.Concat(Menu.quest.starMission.Select(s => s.activeSelf ? "1" : "0")));
    }

    [Fact]
    public void StartWithoutASceneStaysInTheMenu()
    {
        Menu.Open();
        Menu.levels[0].sceneName = null;
        Menu.levels[0].AcceptQuest();
        Menu.Click(Menu.quest.StartGame);
        Engine.Run(0.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    /// <summary>saved -1: no key.</summary>
    [Theory]
    [InlineData(-1, true)]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void SavedMusicAndSfxSwitchesAreRead(int saved, bool on)
    {
        if (saved >= 0)
        {
            PlayerPrefs.SetInt("Music", saved);
            PlayerPrefs.SetInt("Sfx", saved);
        }
        Menu.Open();
        SoundController s = SoundController.Instance;
        Assert.Equal(on, s.isOnMusic);
        Assert.Equal(on ? 0.4f : 0f, s.musicBackground.volume);
        Assert.Equal(on ? 1f : 0f, s.mainMenu.volume);
        Sfx.lastOneShot = null;
        Menu.main.OnButtonClick("Setting");
        Engine.Step();
        Assert.Equal(on, Sfx.lastOneShot != null);
        Assert.Equal(on, Menu.settings.btnMusicOn.activeSelf);
        Assert.Equal(!on, Menu.settings.btnFxOff.activeSelf);
        // The -1 default shows that the Music key is written on opening even when no value was
        // saved before.
        Assert.Equal(on ? 1 : 0, PlayerPrefs.GetInt("Music", -1));
    }

    [Fact]
    public void SwitchingMusicAndSfxOffSavesAndSilences()
    {
        Menu.Open();
        Menu.main.OnButtonClick("Setting");
        Engine.Step();
        // Both switched off after the settings open; pressing Play then plays no effect, both keys
        // hold 0, and turning music back on restores 0.4 for the background and 1 for the boss
        // music.
        Menu.settings.SetMusicOn(false);
        Menu.settings.SetSfxOn(false);
        Sfx.lastOneShot = null;
        Menu.main.OnButtonClick("Play");
        Assert.Null(Sfx.lastOneShot);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sfx"));
        Assert.Equal(0f, SoundController.Instance.ShowBoss.volume);
        Assert.True(Menu.settings.btnMusicOff.activeSelf);
        Assert.False(Menu.settings.btnFxOn.activeSelf);
        Menu.settings.SetMusicOn(true);
        Assert.Equal(0.4f, SoundController.Instance.musicBackground.volume);
        Assert.Equal(1f, SoundController.Instance.ShowBoss.volume);
    }

    [Fact]
    public void MusicOffSilencesTheHomeScreen()
    {
        Menu.Open();
        Menu.settings.SetMusicOn(false);
        SceneManager.LoadScene("HomeScreen");
        Engine.Step();
        SoundController s = SoundController.Instance;
        Assert.True(s.homeScreen.isPlaying);
        Assert.Equal(0f, s.homeScreen.volume);
        s.SetOnOffMusic(true);
        Assert.Equal(1f, s.homeScreen.volume);
    }

    [Theory]
    [InlineData("Endless", "HomeScreen")]
    [InlineData("Endless", "MainMenu")]
    [InlineData("HomeScreen", "Endless")]
    public void EachSceneHasItsMusic(string from, string to)
    {
        Menu.Open(from);
        SoundController first = SoundController.Instance;
        Sfx.lastOneShot = null;
        SceneManager.LoadScene(to);
        Engine.Step();
        // One controller survives each load; only the music of the target scene plays, and only
        // Endless plays the "Go" effect.
        Assert.Same(first, SoundController.Instance);
        Assert.Equal(to == "HomeScreen", first.homeScreen.isPlaying);
        Assert.Equal(to == "MainMenu", first.mainMenu.isPlaying);
        Assert.Equal(to == "Endless", first.musicBackground.isPlaying);
        Assert.Equal(to == "Endless", Sfx.lastOneShot?.name == "Go");
    }
}
