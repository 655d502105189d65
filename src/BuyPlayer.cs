/*
 * Runs a shop screen for choosing and unlocking playable characters. Unlocks are saved as
 * PlayerPrefs flags (SaveButton0, SaveButton, SaveButton3, SaveButton4) and restored in Awake. A
 * player earns them by spending coins through TotalCoins, by in-app purchases handed to Purchaser,
 * or by a Facebook share. UI buttons route through _BuyPlayer by name. The selection is stored
 * under isSelecedPlayer, and UpdateSellect hides the chosen button and asks ChangeIcon to redraw
 * the preview.
 */
using UnityEngine;
using System;
using Facebook.Unity;

public class BuyPlayer : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static BuyPlayer controls;
    public GameObject attention;
    public GameObject buttonSellect0;
    public GameObject buttonSellect1;
    public GameObject buttonSellect2;
    public GameObject buttonSellect3;
    public GameObject buttonBuy1;
    public GameObject buttonBuy3;
    public GameObject buttonBuy4;
    public GameObject buttonBuy0;
    public GameObject buttonSellect;
    public GameObject SellectEnble;
    public GameObject SellectEnable0;
    public GameObject SellectEnable1;
    public GameObject SellectEnable2;
    public GameObject SellectEnable3;
    /// <summary>
    /// Needs four entries: index 0 is the coin unlock, 1 and 2 are the two purchases, and 3 is the
    /// share unlock.
    /// </summary>
    public GameObject[] LockPower;
    public ChangeIcon changeicon;
    public GameObject getMoreGold;
    int index;
    int indexPlayer;
    bool clickButton;
    void Awake()
    {
        controls = this;
        attention.SetActive(false);
        // Each saved flag hides its buy button and lock overlay so a reloaded scene shows earlier
        // unlocks. A missing key reads as 0 and leaves that character locked.
        if (PlayerPrefs.GetInt("SaveButton0", 0) == 1)
        {
            buttonBuy0.SetActive(false);
            LockPower[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("SaveButton", 0) == 1)
        {
            buttonBuy1.SetActive(false);
            LockPower[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt("SaveButton3", 0) == 1)
        {
            buttonBuy3.SetActive(false);
            LockPower[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("SaveButton4", 0) == 1)
        {
            buttonBuy4.SetActive(false);
            LockPower[2].SetActive(false);
        }
            // Initializes the Facebook SDK, which ShareFacebook relies on.
            if (!FB.IsInitialized)
            {
                FB.Init();
            }
            else
            {
                FB.Init();
            }
    }
    void Start()
    {
        getMoreGold.SetActive(false);
        UpdateSellect();
    }
    /// <summary>
    /// Maps button names to actions. Every matched case plays the Click sound first, and an
    /// unrecognized name does nothing.
    /// </summary>
    public void _BuyPlayer(string NameButtonClick)
    {
        switch (NameButtonClick)
        {
            case "BuyPlayer1":
                SoundController.Instance.playSoundFromName("Click");
                BuyPlayer1();
                break;
            case "ShareFacebook":
                SoundController.Instance.playSoundFromName("Click");
                ShareFacebook();
                break;
            // SellectButtonMore selects index 0, and SellectButton0 to SellectButton3 select 1 to
            // 4, so the button suffix is one less than the stored index. For example,
            // SellectButton2 stores isSelecedPlayer 3 and isPlayer3Purchased 1.
            case "SellectButtonMore":
                SoundController.Instance.playSoundFromName("Click");
                indexPlayer = 0;
                PlayerPrefs.SetInt("isSelecedPlayer", indexPlayer);
                UpdateSellect();
                break;
            case "SellectButton0":
                SoundController.Instance.playSoundFromName("Click");
                indexPlayer = 1;
                PlayerPrefs.SetInt("isSelecedPlayer", indexPlayer);
                PlayerPrefs.SetInt("isPlayer" + indexPlayer + "Purchased", 1);
                UpdateSellect();
                break;
            case "SellectButton1":
                SoundController.Instance.playSoundFromName("Click");
                indexPlayer = 2;
                PlayerPrefs.SetInt("isSelecedPlayer", indexPlayer);
                PlayerPrefs.SetInt("isPlayer" + indexPlayer + "Purchased", 1);
                UpdateSellect();
                break;
            case "SellectButton2":
                SoundController.Instance.playSoundFromName("Click");
                indexPlayer = 3;
                PlayerPrefs.SetInt("isSelecedPlayer", indexPlayer);
                PlayerPrefs.SetInt("isPlayer" + indexPlayer + "Purchased", 1);
                UpdateSellect();
                break;
            case "SellectButton3":
                SoundController.Instance.playSoundFromName("Click");
                indexPlayer = 4;
                PlayerPrefs.SetInt("isSelecedPlayer", indexPlayer);
                PlayerPrefs.SetInt("isPlayer" + indexPlayer + "Purchased", 1);
                UpdateSellect();
                break;
            case "Trial":
                SoundController.Instance.playSoundFromName("Click");
                // The scene name comes from ShopMenu.indexPlayer, not from the selection stored
                // here. With indexPlayer 2 it loads "Trial2" after the fade-out.
                LoadingSceneEffect.load.LoadNextScreen("Trial" + ShopMenu.indexPlayer);
                break;

        }

    }
    void BuyPlayer1()
    {

        // The price comes from the PlayerPrefs key BuyPlayer1, or 4000 when it is unset. With 4500
        // coins the check passes and 500 remain; with 3999 the get-more-gold panel opens instead.
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("BuyPlayer1", 4000))
        {
            // The flag is written so that Awake restores this unlock on the next load.
            PlayerPrefs.SetInt("SaveButton", 1);
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("BuyPlayer1", 4000));
            TotalCoins.Static.UpdateCoins();
            buttonSellect1.SetActive(true);
            buttonBuy1.SetActive(false);
            LockPower[0].SetActive(false);
        }
        else
        {
            getMoreGold.SetActive(true);
        }

    }

    /// <summary>
    /// Only starts the purchase; the unlock waits for OnPurchaseComplete with the matching product
    /// ID.
    /// </summary>
    public void BuyPlayer3()
    {
        Purchaser.m_Instance.BuyProductID(Purchaser.kProductIDNonConsumableSam);
    }
    public void BuyPlayer4()
    {
        Purchaser.m_Instance.BuyProductID(Purchaser.kProductIDNonConsumableTom);
    }
    /// <summary>
    /// Failed results and unknown product IDs change nothing. A success saves the flag, reveals
    /// that character's select button and removes its buy button and lock.
    /// </summary>
    public void OnPurchaseComplete(bool isSuccessful, string productId)
    {
        if (isSuccessful)
        {

            if (productId == Purchaser.kProductIDNonConsumableSam)
            {
                PlayerPrefs.SetInt("SaveButton3", 1);
                buttonSellect2.SetActive(true);
                buttonBuy3.SetActive(false);
                LockPower[1].SetActive(false);
            }
            else if (productId == Purchaser.kProductIDNonConsumableTom)
            {
                PlayerPrefs.SetInt("SaveButton4", 1);
                buttonSellect3.SetActive(true);
                buttonBuy4.SetActive(false);
                LockPower[2].SetActive(false);
            }
        }


    }

    /// <summary>
    /// Hides the button paired with the stored index and shows the other four: index 0 hides
    /// buttonSellect, 1 hides buttonSellect0, and 2 to 4 hide buttonSellect1 to buttonSellect3.
    /// Other values leave the buttons as they are, but the icon refresh still runs.
    /// </summary>
    void UpdateSellect()
    {
        switch (PlayerPrefs.GetInt("isSelecedPlayer", 0))
        {

            case 1:
                buttonSellect0.SetActive(false);
                buttonSellect.SetActive(true);
                buttonSellect1.SetActive(true);
                buttonSellect2.SetActive(true);
                buttonSellect3.SetActive(true);
                break;

            case 0:
                buttonSellect.SetActive(false);
                buttonSellect0.SetActive(true);
                buttonSellect1.SetActive(true);
                buttonSellect2.SetActive(true);
                buttonSellect3.SetActive(true);
                break;
            case 2:
                buttonSellect.SetActive(true);
                buttonSellect1.SetActive(false);
                buttonSellect0.SetActive(true);
                buttonSellect2.SetActive(true);
                buttonSellect3.SetActive(true);
                break;
            case 3:
                buttonSellect.SetActive(true);
                buttonSellect2.SetActive(false);
                buttonSellect3.SetActive(true);
                buttonSellect0.SetActive(true);
                buttonSellect1.SetActive(true);
                break;
            case 4:
                buttonSellect.SetActive(true);
                buttonSellect3.SetActive(false);
                buttonSellect2.SetActive(true);
                buttonSellect0.SetActive(true);
                buttonSellect1.SetActive(true);
                break;
            default:
                break;
        }
        changeicon.UpdateIcon();
    }
    public void ButtonClickSound()
    {
        SoundController.Instance.playSoundFromName("Click");
    }
    /// <summary>
    /// The share result is delivered to ShareCallback.
    /// </summary>
    public void ShareFacebook()
    {
        FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=com.FentaVik.NinjaChipmunk&hl=vi"), string.Empty, string.Empty, null, ShareCallback);


    }
    private void ShareCallback(IShareResult result)
    {
        // A cancelled or failed share leaves the reward locked. Any other result unlocks it,
        // whether or not a post id came back.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            return;
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {

            PlayerPrefs.SetInt("SaveButton0", 1);
            buttonBuy0.SetActive(false);
            LockPower[3].SetActive(false);

        }
        else
        {
            PlayerPrefs.SetInt("SaveButton0", 1);
            buttonBuy0.SetActive(false);
            LockPower[3].SetActive(false);
        }
    }
}
