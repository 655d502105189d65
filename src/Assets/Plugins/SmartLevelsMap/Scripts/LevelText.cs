/*
 * Quest popup variant that logs its inherited map number to the console whenever enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Plugins.SmartLevelsMap.Scripts;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
    public class LevelText : UIQuestControl
    {
        public Text levelText;
        void OnEnable()
        {
            Debug.Log(numberMap);        
        }
    }
}
