/*
 * Drives the scene change from the level back to the main menu through the results buttons, and
 * checks the fade, the loading bar and what the menu shows on arrival. The constructor resets the
 * engine and static state, then registers BuildMainMenu, so every MainMenu load rebuilds the menu,
 * map, marker, stops and fade and refreshes the fields the assertions read. Tests load the level,
 * step once, click a button, then step until the scene name changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene changes with fade and loading bar, and the main-menu events after them.</summary>
[Collection("Engine")]
public class SceneChangeTests
{
    /// <summary>
    /// These are reassigned on each MainMenu build, so after a scene change they point at the newly
    /// built objects.
    /// </summary>
    MainMenu menu;
    Transform marker;
    Image fade;

    public SceneChangeTests()
    {
        Engine.Reset();
        Level.Customize = null;
        Level.Register();
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        LevelsMap.SetLockMouse(false);
        // eventchange is static and outlives a test, so it goes back to None here and an earlier
        // test's value cannot carry over.
        ChangeScenesEvent.eventchange = EventChange.None;
    }

    void BuildMainMenu()
    {
        menu = Level.Make("MainMenu", Vector3.zero, null, typeof(MainMenu)).GetComponent<MainMenu>();
        menu.maplevel = Level.Make("Map", Vector3.zero);
        menu.shopMenu = Level.Make("Shop", Vector3.zero);
        menu.ButtonMainMenu = Level.Make("Buttons", Vector3.zero);
        menu.SettingUI = Level.Make("Settings", Vector3.zero);
        ManageEventCallMainMenu events = Level.Make("Events", Vector3.zero, null, typeof(ManageEventCallMainMenu)).GetComponent<ManageEventCallMainMenu>();
        events.mainMenu = menu;
        marker = Level.Make("Marker", Vector3.zero, menu.maplevel.transform).transform;
        events.playerMap = marker;
        // Stops 1 to 3 sit under the map at y 2 * i: 2, 4 and 6. The marker starts at y 0.
        events.levels = new[] { 1, 2, 3 }.Select(i => Level.Make("Stop" + i, new Vector3(0, 2 * i, 0), menu.maplevel.transform).transform).ToArray();
        LoadingSceneEffect loading = Level.Make("Fade", Vector3.zero, null, typeof(Image), typeof(LoadingSceneEffect)).GetComponent<LoadingSceneEffect>();
        loading.fadeSpeed = 1f;
        loading.loadingBar = Level.Make("LoadingBar", Vector3.zero);
        loading.processBar = Level.Make("LoadingSlider", Vector3.zero, null, typeof(Slider)).GetComponent<Slider>();
        loading.objCallEvent = events.gameObject;
        fade = loading.GetComponent<Image>();
    }

    /// <summary>Plays the level, clicks the results button and steps until the main menu is loaded.</summary>
    static void LeaveLevelBy(string button)
    {
        SceneManager.LoadScene(Level.Scene);
        Engine.Step();
        UI_InGame._static.ClickButton(button);
        // Stepping ends once the scene is no longer the level; the 60-frame cap ends the loop if
        // the change never comes.
        for (int i = 0; i < 60 && Application.loadedLevelName == Level.Scene; i++)
            Engine.Step();
    }

    [Fact]
    public void UpdateFadesOutLoadsWithTheBarAndOpensTheShopInTheMainMenu()
    {
        SceneManager.LoadScene(Level.Scene);
        Engine.Step();
        LoadingSceneEffect old = LoadingSceneEffect.load;
        UI_InGame._static.ClickButton("Update");
        // The test expects the fade half done (alpha 0.5) after ten 60th-second frames, with the
        // bar hidden; five frames later the bar shows while the level is still loaded.
        Engine.Run(10f / 60f);
        Assert.Equal(0.5f, old.GetComponent<Image>().color.a, 2);
        Assert.False(old.loadingBar.activeSelf);
        Engine.Run(5f / 60f);
        Assert.True(old.loadingBar.activeSelf);
        Assert.Equal(Level.Scene, Application.loadedLevelName);
        List<float> progress = new List<float>();
        for (int i = 0; i < 60 && Application.loadedLevelName == Level.Scene; i++)
        {
            Engine.Step();
            progress.Add(old.processBar.value);
        }
        // Zero readings are dropped and the rest are rounded to two places and de-duplicated, so
        // the bar must pass through exactly 0.3, 0.6 and 0.9, in that order.
        Assert.Equal(new[] { 0.3, 0.6, 0.9 }, progress.Where(p => p > 0).Select(p => Math.Round(p, 2)).Distinct());
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(menu.shopMenu.activeSelf);
        Assert.False(menu.maplevel.activeSelf);
        Assert.True(LevelsMap.IsMouseLocked);
        // On arrival the new fade still covers the screen and catches clicks; 21 more frames clear
        // it fully and let clicks through.
        Assert.True(fade.color.a > 0.9f);
        Assert.True(fade.raycastTarget);
        Engine.Run(21f / 60f);
        Assert.Equal(0f, fade.color.a);
        Assert.False(fade.raycastTarget);
    }

    /// <summary>Levels 1-3 sit at y 2, 4, 6; 0 means the marker stays.</summary>
    [Theory]
    [InlineData("Next", 1, 2)]
    [InlineData("Map", 3, 3)]
    [InlineData("Next", 3, 0)]
    public void NextAndMapPutTheMarkerOnTheirLevelOnceTheFadeEnds(string button, int played, int markerLevel)
    {
        QuestManager.AddQuest(new List<QuestInfo>(), played);
        LeaveLevelBy(button);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // After ten frames the marker has not moved. After 21 frames in all it is at y 2 *
        // markerLevel: Next from level 1 gives y 4, Map from 3 gives y 6, and Next from 3 gives 0,
        // so it stays at y 0.
        Engine.Run(10f / 60f);
        Assert.Equal(0f, marker.position.y);
        Engine.Run(11f / 60f);
        Assert.Equal(2f * markerLevel, marker.position.y);
        Assert.True(menu.maplevel.activeSelf);
        Assert.False(menu.shopMenu.activeSelf);
    }
}
