/*
 * Checks where the Escape key leads from each scene and how it closes popups, by stepping the
 * engine frame by frame through Back and reading the loaded scene name, the quit request, popup
 * activity and the time scale. Each test starts from a reset engine with the menu and level scenes
 * registered. The popup tests open up to three popups to see which one a press closes, and when a
 * press changes the scene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Xunit;

/// <summary>The back key in every scene and popup (BackKeyManager's routing and popup slots).</summary>
[Collection("Engine")]
public class BackKeyTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test. Customize
    /// is static and is cleared so that the hook set by LevelBackPausesAndSettingsBackResumes
    /// cannot carry into a later test.
    /// </summary>
    public BackKeyTests()
    {
        Engine.Reset();
        Menu.Register();
        Level.Register();
        Level.Customize = null;
    }

    /// <summary>
    /// Holds Escape for exactly one frame, then releases it and steps two more frames before the
    /// caller asserts.
    /// </summary>
    static void Back()
    {
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Input.Release(KeyCode.Escape);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// From HomeScreen the key asks to quit and the scene stays. Story and MainMenu each go back
    /// one scene, and a trial scene stays where it is.
    /// </summary>
    [Theory]
    [InlineData("HomeScreen", "HomeScreen", true)]
    [InlineData("Story", "MainMenu", false)]
    [InlineData("MainMenu", "HomeScreen", false)]
    [InlineData("Trial0", "Trial0", false)]
    public void BackKeyFollowsTheScene(string scene, string next, bool quit)
    {
        Menu.Open(scene);
        Back();
        Assert.Equal(next, Application.loadedLevelName);
        Assert.Equal(quit, Application.quitRequested);
    }

    [Fact]
    public void BackClosesTheUpperPopupFirst()
    {
        Menu.Open();
        Menu.quest.gameObject.SetActive(true);
        Menu.settings.gameObject.SetActive(true);
        // The map's mouse lock is set here so the test can check that closing the last popup
        // releases it.
        LevelsMap.SetLockMouse(true);
        Back();
        Assert.False(Menu.settings.gameObject.activeSelf);
        Assert.True(Menu.quest.gameObject.activeSelf);
        Back();
        Assert.False(Menu.quest.gameObject.activeSelf);
        Assert.False(LevelsMap.IsMouseLocked);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Back();
        Assert.Equal("HomeScreen", Application.loadedLevelName);
    }

    [Fact]
    public void AThirdPopupIsNotTracked()
    {
        Menu.Open();
        Menu.quest.gameObject.SetActive(true);
        Menu.settings.gameObject.SetActive(true);
        Menu.shopCoin.SetActive(true);
        Back();
        Assert.False(Menu.settings.gameObject.activeSelf);
        Assert.True(Menu.shopCoin.activeSelf);
        Back();
        Back();
        Assert.Equal("HomeScreen", Application.loadedLevelName);
    }

    [Fact]
    public void AClosedLowerPopupFreesItsSlot()
    {
        Menu.Open();
        Menu.quest.gameObject.SetActive(true);
        Menu.settings.gameObject.SetActive(true);
        Menu.quest.gameObject.SetActive(false);
        Menu.shopCoin.SetActive(true);
        Back();
        Assert.False(Menu.settings.gameObject.activeSelf);
        Assert.True(Menu.shopCoin.activeSelf);
        Back();
        Assert.False(Menu.shopCoin.activeSelf);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelBackPausesAndSettingsBackResumes()
    {
        Level.Customize = c => Menu.settings = Menu.Settings(false);
        Menu.Open(Level.Scene);
        Back();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UI_InGame._static.pauseUI.activeSelf);
        Menu.settings.gameObject.SetActive(true);
        Back();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UI_InGame._static.pauseUI.activeSelf);
        Assert.False(Menu.settings.gameObject.activeSelf);
        Assert.Equal(Level.Scene, Application.loadedLevelName);
    }
}
