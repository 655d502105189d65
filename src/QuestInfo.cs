using System;

/// <summary>
/// One quest of a level: its text, target, count needed, progress and rewards.
/// </summary>
[Serializable]
public class QuestInfo
{
    public string nameQuest;
    public TargetQuest targetQuest;
    public int totalNeed;
    public int process;
    public int rewardCoin;
    public int rewardDiamond;

    public QuestInfo(string nameQuest, TargetQuest targetQuest, int totalNeed, int process, int rewardCoin, int rewardDiamond)
    {
        this.nameQuest = nameQuest;
        this.targetQuest = targetQuest;
        this.totalNeed = totalNeed;
        this.process = process;
        this.rewardCoin = rewardCoin;
        this.rewardDiamond = rewardDiamond;
    }
}
