using UnityEngine;

/// <summary>
/// Main-menu actions that LoadingSceneEffect runs after a scene change, as ChangeScenesEvent asks.
/// </summary>
public class ManageEventCallMainMenu : MonoBehaviour
{
    public MainMenu mainMenu;
    /// <summary>
    /// The map's player marker.
    /// </summary>
    public Transform playerMap;
    /// <summary>
    /// The levels on the map; levels[0] is level 1.
    /// </summary>
    public Transform[] levels;

    public void ShowShop()
    {
        mainMenu.OnButtonClick("ShopPlayer");
    }

    /// <summary>
    /// Puts the marker on the level just played.
    /// </summary>
    public void MoveCharMap()
    {
        MoveToLevel(QuestManager.numberQuest);
    }

    /// <summary>
    /// Puts the marker on the level after the one just played.
    /// </summary>
    public void MoveNextMap()
    {
        MoveToLevel(QuestManager.numberQuest + 1);
    }

    void MoveToLevel(int level)
    {
        // A level not on the map leaves the marker where it is.
        if (level < 1 || level > levels.Length)
            return;
        playerMap.position = levels[level - 1].position;
    }
}
