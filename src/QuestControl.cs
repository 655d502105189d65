using System.Collections.Generic;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;

/// <summary>
/// Holds the quest list edited in the inspector for a level.
/// </summary>
public class QuestControl : MonoBehaviour
{
    public List<QuestInfo> listQuest;
    public UIQuestControl questPopup;
    public int numberMap;
    public string sceneName;

    /// <summary>
    /// Opens the quest popup on this level's quests, number and scene, and locks the map.
    /// </summary>
    public void AcceptQuest()
    {
        questPopup.listQuest = listQuest;
        questPopup.numberMap = numberMap;
        questPopup.sceneName = sceneName;
        questPopup.gameObject.SetActive(true);
        LevelsMap.SetLockMouse(true);
        questPopup.LoadQuest();
    }
}
