/*
 * Holds the current level's quests in a static list. AddQuest copies the given quests, CollectItem
 * adds one to every quest whose target matches, and SaveQuest and LoadQuest write and read
 * progress in PlayerPrefs under keys built from numberQuest. All state is static, so AddQuest must
 * run before the others for each level, and the index methods need an index inside the list.
 */
using System.Collections.Generic;
using UnityEngine;
public class QuestManager
{
    public static int numberQuest;
    static List<QuestInfo> listQuestInfo = new List<QuestInfo>();
    public static void AddQuest(List<QuestInfo> listQuest,int numQuest)
    {


        numberQuest = numQuest;
        // Clearing first keeps quests from the previous level out of this one.
        listQuestInfo.Clear();
        foreach (var item in listQuest)
        {
            // Copies let progress change here without touching the caller's QuestInfo objects.
            listQuestInfo.Add(new QuestInfo(item.nameQuest,item.targetQuest,item.totalNeed,item.process,item.rewardCoin, item.rewardDiamond));
        }

    }
    public static void CollectItem(TargetQuest target)
    {
        foreach (var item in listQuestInfo)
        {
            if (item.targetQuest == target)
                item.process += 1;
        }
    }
    public static List<QuestInfo> GetListQuest()
    {
        return listQuestInfo;
    }
    public static int TotalQuest()
    {
        return listQuestInfo.Count;
    }
    public static bool CheckQuest(int index)
    {
        if (listQuestInfo[index].process >= listQuestInfo[index].totalNeed)
            return true;
        else
            return false;
    }
    public static QuestInfo getQuest(int index)
    {
        return listQuestInfo[index];
    }
    public static void SaveQuest(int star)
    {
        int total = listQuestInfo.Count;
        for (int i = 0; i < total; i++)
        {
            // For map 3, quest 0 is saved as QuestMap3Process0.
            PlayerPrefs.SetInt("QuestMap" + numberQuest + "Process" + i, listQuestInfo[i].process);
            
        }
        PlayerPrefs.SetInt("QuestMap" + numberQuest + "Star", star);
    }
    public static bool LoadQuest(int index)
    {
        int value = PlayerPrefs.GetInt("QuestMap" + numberQuest + "Process" + index, 0);
        if (listQuestInfo[index].totalNeed <= value)
            return true;
        else
            return false;
    }
    public static int LoadQuestStar()
    {
        return PlayerPrefs.GetInt("QuestMap" + numberQuest + "Star", 0);
    }
}
