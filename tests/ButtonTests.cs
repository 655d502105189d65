using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The in-game buttons through UI_InGame.ClickButton.</summary>
[Collection("Engine")]
public class ButtonTests
{
    public ButtonTests()
    {
        Engine.Reset();
        Level.Register();
        Level.Customize = null;
        // The time scale and the scene event are static, so both are reset here. Otherwise a pause
        // or scene change in one test would leak into the next.
        Time.timeScale = 1f;
        ChangeScenesEvent.eventchange = EventChange.None;
        foreach (string name in new[] { "MainMenu", "Endless" })
            Engine.RegisterScene(name, () => Level.Make("Button", Vector3.zero, null, typeof(Image), typeof(ButtonEndless)).GetComponent<ButtonEndless>().ImageButton = new Sprite());
        Application.LoadLevel(Level.Scene);
        Level.Run(0.5f);
    }

    static void Click(string button)
    {
        UI_InGame._static.ClickButton(button);
        Level.Run(1f);
    }

    [Fact]
    public void PauseStopsPlayResumeRestartsItNextGoesToTheMap()
    {
        UI_InGame ui = UI_InGame._static;
        Click("Pause");
        // The score read after the pause must not change while paused, and must grow again after
        // Resume.
        float score = UI_InGame.score;
        Level.Run(1f);
        Assert.Equal(score, UI_InGame.score);
        Assert.True(ui.pauseUI.activeSelf);
        Click("Resume");
        Assert.False(ui.pauseUI.activeSelf);
        Assert.True(UI_InGame.score > score);
        Click("Next");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(EventChange.NextMap, ChangeScenesEvent.eventchange);
        Assert.False(BannerView.Latest.IsVisible);
    }

    [Theory]
    [InlineData("Back", "MainMenu", EventChange.None)]
    [InlineData("Map", "MainMenu", EventChange.MoveToMap)]
    [InlineData("Update", "MainMenu", EventChange.Update)]
    [InlineData("Replay", "Level1", EventChange.None)]
    [InlineData("Endless", "Endless", EventChange.None)]
    public void ButtonsLoadTheirScene(string button, string scene, EventChange change)
    {
        UI_InGame ui = UI_InGame._static;
        Click(button);
        // Every button here leaves the level, so the old UI_InGame is destroyed and compares equal
        // to null.
        Assert.True(ui == null);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(change, ChangeScenesEvent.eventchange);
        Assert.Equal(button == "Endless", Object.FindObjectOfType<ButtonEndless>()?.GetComponent<Image>().sprite != null);
    }
}
