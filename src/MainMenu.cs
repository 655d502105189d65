/*
 * Drives the level-map menu screen. Start sets which panels are visible at first, and UI buttons
 * call OnButtonClick with a name string. That call toggles the map, shop and settings panels,
 * loads other scenes, shows or hides the banner ad, or restores purchases. Mouse input on the map
 * is locked while the shop covers it and unlocked when returning to play, and LockMap lets other
 * callers set the same lock.
 */
using Assets.Plugins.SmartLevelsMap.Scripts;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject maplevel;
    public GameObject shopMenu;
    public GameObject ButtonMainMenu;
    public GameObject SettingUI;

    void Start()
    {
        maplevel.SetActive(true);
        ButtonMainMenu.SetActive(true);
        shopMenu.SetActive(false);
        SettingUI.SetActive(false);
    }

    public void OnButtonClick(string ButtonName)
    {
        // Names not matched here do nothing, so the strings must match exactly those set on the
        // buttons.
        switch (ButtonName)
        {
            case "ShopPlayer":
                maplevel.SetActive(false);
                shopMenu.SetActive(true);
                LevelsMap.SetLockMouse(true);
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "Play":
                maplevel.SetActive(true);
                shopMenu.SetActive(false);
                LevelsMap.SetLockMouse(false);
                ChangeScenesEvent.eventchange = EventChange.None;
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "Endless":
                // GetInt returns 0 when the key was never saved, so the endless scene stays
                // unreachable until some code stores 1 under this key.
                if (PlayerPrefs.GetInt("Endless") == 1)
                {
                    SoundController.Instance.playSoundFromName("Click");
                    LoadingSceneEffect.load.LoadNextScreen("Endless");
                }
                break;
            case "Back":
                LoadingSceneEffect.load.LoadNextScreen("HomeScreen");
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "Setting":
                SoundController.Instance.playSoundFromName("Click");
                SettingUI.SetActive(true);
                ManageGameAds.control.ShowBanner();
                break;
            case "Ok":
                SoundController.Instance.playSoundFromName("Click");
                SettingUI.SetActive(false);
                maplevel.SetActive(true);
                ManageGameAds.control.HideBanner();
                break;
            case "Restore":
                Purchaser.m_Instance.RestorePurchases();
                break;
        }
    }

    public void LockMap(bool value)
    {
        LevelsMap.SetLockMouse(value);
    }
}
