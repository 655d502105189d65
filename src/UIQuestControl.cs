/*
 * Level quest popup. LoadQuest registers listQuest with QuestManager under numberMap, fills the
 * level label and mission texts, and logs a screen view to Google Analytics. It then shows as many
 * stars as QuestManager.LoadQuestStar reports. StartGame loads sceneName through
 * LoadingSceneEffect only when it is set. The back key hides the popup and calls
 * LevelsMap.SetLockMouse(false).
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Plugins.SmartLevelsMap.Scripts;

using UnityEngine.UI;


public class UIQuestControl : BasePopup
{
    public static UIQuestControl _static;
    public Text[] txtMission;
    public GameObject[] starMission;

    /// <summary>
    /// Not editable in the Inspector, so callers set sceneName and listQuest from code before
    /// LoadQuest or StartGame run.
    /// </summary>
    [HideInInspector]
    public string sceneName;
    [HideInInspector]
    public List<QuestInfo> listQuest;

    public int numberMap;

    public Text levelText;

    public void LoadQuest()
    {
        QuestManager.AddQuest(listQuest,numberMap);
        levelText.text = "Level : " + numberMap;
        GoogleAnalyticsV3.instance.LogScreen("Level" + numberMap);
        // txtMission needs at least as many entries as listQuest, or the indexing throws.
        for (int i = 0; i < listQuest.Count; i++)
        {
            txtMission[i].text = listQuest[i].nameQuest;
            //Check Completed 
            if (QuestManager.LoadQuest(i) == true)
            {
            }
        }

        ShowStar(QuestManager.LoadQuestStar());
    }

    /// <summary>
    /// Shows the star.
    /// </summary>
    /// <param name="index">Index.</param>
    public void ShowStar(int index)
    {
        // Lights the first index stars of three, so 2 turns on stars 0 and 1 and hides star 2.
        // Values outside 0 to 3 match no case and leave the stars as they were.
        switch (index)
        {
            case 0:
                starMission[0].SetActive(false);
                starMission[1].SetActive(false);
                starMission[2].SetActive(false);
                break;

            case 1:
                starMission[0].SetActive(true);
                starMission[1].SetActive(false);
                starMission[2].SetActive(false);
                break;
            	
            case 2:
                starMission[0].SetActive(true);
                starMission[1].SetActive(true);
                starMission[2].SetActive(false);
                break;
            	
            case 3:

                starMission[0].SetActive(true);
                starMission[1].SetActive(true);
                starMission[2].SetActive(true);
                break;
            	
        }
    }

    public void StartGame()
    {
        // A null or empty scene name makes the call do nothing, not even the click sound.
        if (!string.IsNullOrEmpty(this.sceneName))
        {
            SoundController.Instance.playSoundFromName("Click");
            LoadingSceneEffect.load.LoadNextScreen(sceneName);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }



    public override void OnBackKeyDown()
    {
        base.OnBackKeyDown();
        this.gameObject.SetActive(false);
        LevelsMap.SetLockMouse(false);
    }
}
