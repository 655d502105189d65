using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the quest list edited in the inspector for a level.
/// </summary>
public class QuestControl : MonoBehaviour
{
    public List<QuestInfo> listQuest;
    public void AcceptQuest()
    {

    }
}
