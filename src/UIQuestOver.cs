/*
 * Result popup for a quest level. ShowResult fills the mission texts and counts completed quests.
 * On a win it shows that many stars and, when the count beats the stored best, saves it and
 * completes the level on the map; on a loss it only logs a screen. Stars appear either as static
 * objects or through a Spine animation whose events reveal each star with a sound. The back key
 * returns to the main menu scene.
 */
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using UnityEngine.SceneManagement;


public class UIQuestOver : BasePopup
{
    public Text[] txtMission;
    public GameObject[] starMission;
    public bool isGameOver;
    public bool isSkeleton;
    public GameObject objStarSkeleton;
    public SkeletonAnimation skeletonAnim;
    public GameObject[] starAnim;
    public void ShowResult()
    {
        if (isSkeleton)
        {
            // Stars are revealed by HandleEvent when the run animation fires its attack events, so
            // the handler is attached before ShowStar starts the animation.
            skeletonAnim.state.Event += HandleEvent;
            objStarSkeleton.SetActive(false);
        }
        int totalStar = QuestManager.LoadQuestStar();
        int value = 0;

        // txtMission needs at least TotalQuest entries.
        for (int i = 0; i < QuestManager.TotalQuest(); i++)
        {
            txtMission[i].text = QuestManager.GetListQuest()[i].nameQuest;
            if (QuestManager.CheckQuest(i))
            {
                value++;
            }
        }
        if (!isGameOver)
        {
            ShowStar(value);
            // Only an improvement is saved: with 1 stored star and 2 completed quests, 2 is saved
            // and passed to the map; with 2 stored, nothing is saved.
            if (totalStar < value)
            {
                QuestManager.SaveQuest(value);
                LevelsMap.CompleteLevel(QuestManager.numberQuest, value);
                GoogleAnalyticsV3.instance.LogScreen("Wind - Level" + QuestManager.numberQuest);
            }
        }
        else
        {
            GoogleAnalyticsV3.instance.LogScreen("Lose - Level" + QuestManager.numberQuest);
        }
    }
    void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

        // Each event shows the matching star object, and events with other names are ignored.
        if (e.Data.Name == "attack1")
        {
            SoundController.Instance.playSoundFromName("Star");
            starAnim[0].SetActive(true);
        }
        else if (e.Data.Name == "attack2")
        {
            SoundController.Instance.playSoundFromName("Star");
            starAnim[1].SetActive(true);
        }
        else if (e.Data.Name == "attack3")
        {
            SoundController.Instance.playSoundFromName("Star");
            starAnim[2].SetActive(true);
        }
    }
    void SetAnimation(string name, bool loop)
    {
        skeletonAnim.state.SetAnimation(0, name, loop);
    }

    public void ShowStar(int index)
    {
        if (isSkeleton)
        {
            objStarSkeleton.SetActive(true);
            // Counts above 3 match no case and leave the skeleton visible without starting an
            // animation.
            switch (index)
            {

                // Zero stars hides the skeleton again right after it was shown.
                case 0:
                    objStarSkeleton.SetActive(false);
                    break;
                case 1:
                    SetAnimation("run1", false);
                    break;
                case 2:
                    SetAnimation("run2", false);
                    break;
                case 3:
                    SetAnimation("run3", false);
                    break;
            }
        }
        else
        {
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

    }
    public override void OnBackKeyDown()
    {
        base.OnBackKeyDown();
        SceneManager.LoadScene("MainMenu");
        ManageGameAds.control.HideBanner();
    }
}
