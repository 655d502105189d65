/*
 * Marks an object with the quest target counted when the player hits it.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour
{
    public TargetQuest target;
}
