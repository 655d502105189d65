/*
 * Thin pass-throughs to PlayerPrefs.GetInt: for a missing key the first form gives 0 and the
 * second gives defaultValue.
 */
using UnityEngine;

namespace Unity.Lang
{
    /// <summary>
    /// Reads saved values from PlayerPrefs.
    /// </summary>
    public static class Utils
    {
        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }
    }
}
