// Stand-in for SmartLevelsMap's LevelsMap, the level-map plugin: the pointer lock and the record
// of completed levels, kept in PlayerPrefs.
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
    /// <summary>The level map's state: whether it follows the pointer, stars per level, and the level reached.</summary>
    public static class LevelsMap
    {
        /// <summary>PlayerPrefs key of the highest level open on the map.</summary>
        public const string ReachedLevelKey = "ReachedLevel";

        /// <summary>True while the map does not follow the pointer.</summary>
        public static bool IsMouseLocked { get; private set; }

        /// <summary>Stops (true) or resumes (false) following the pointer.</summary>
        public static void SetLockMouse(bool isLocked)
        {
            IsMouseLocked = isLocked;
        }

        /// <summary>Keeps the level's best stars and opens the level after it.</summary>
        public static void CompleteLevel(int level, int stars)
        {
            if (stars > PlayerPrefs.GetInt(StarsKey(level), 0))
            {
                PlayerPrefs.SetInt(StarsKey(level), stars);
            }
            if (level + 1 > PlayerPrefs.GetInt(ReachedLevelKey, 1))
            {
                PlayerPrefs.SetInt(ReachedLevelKey, level + 1);
            }
        }

        /// <summary>PlayerPrefs key of a level's best stars: the one the game reads (QuestManager), e.g. "QuestMap3Star".</summary>
        public static string StarsKey(int level)
        {
            return "QuestMap" + level + "Star";
        }
    }
}
