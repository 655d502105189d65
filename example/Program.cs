// The start: plays Unity's part for one level. Arguments: seconds to run (default 60), then the
// seconds at which to tap the screen (default: no tap).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

Engine.Reset();
Level.Register();
// Uses the invariant culture, so "1.5" parses as one and a half whatever the machine's locale.
float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60f;
// Each frame checks only the first tap and fires at most one, so taps must be listed in rising
// order.
List<float> taps = args.Skip(1).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToList();
QuestManager.AddQuest(new List<QuestInfo>
{
    new QuestInfo("Collect 10 coins", TargetQuest.Coin, 10, 0, 100, 0),
    new QuestInfo("Beat 2 enemies", TargetQuest.Enemy, 2, 0, 100, 0),
    new QuestInfo("Finish the level", TargetQuest._completeLevel, 1, 0, 100, 0)
}, 1);
UnityEngine.SceneManagement.SceneManager.LoadScene(Level.Scene);

string ending = "still running";
// Runs frames 1 to seconds × 60; frame 60 is t = 1 s, when the first status line prints.
for (int frame = 1; frame <= seconds * 60; frame++)
{
    float now = frame / 60f;
    if (taps.Count > 0 && now >= taps[0])
    {
        taps.RemoveAt(0);
        Input.Press(KeyCode.Mouse0);
    }
    Level.Run(1f / 60f);
    // Released after every frame, so a tap is held for exactly one frame.
    Input.Release(KeyCode.Mouse0);
    if (frame % 60 == 0)
        Console.WriteLine($"t={now,3:0}s score={Mathf.RoundToInt(UI_InGame.score)} coins={PlayerPrefs.GetInt("TotalCoins")} health={PlayerController.health}");
    UI_InGame ui = UI_InGame._static;
    // Checked in this order, so a frame showing both the win and revive panels counts as a win.
    if (ui.WindUI.activeSelf)
    {
        ending = $"results: {PlayerPrefs.GetInt("QuestMap1Star")} star(s)";
        break;
    }
    if (ui.reviveUI.activeSelf)
    {
        ending = "revive offered";
        break;
    }
    // The buy-hint panel also counts as a game over.
    if (ui.GameoverUI.activeSelf || ui.GoiYMua.activeSelf)
    {
        ending = "game over";
        break;
    }
}
Console.WriteLine("Run ended: " + ending);
