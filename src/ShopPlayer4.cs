/*
 * Runs the upgrade shop for player 4. It mirrors ShopPlayer3 but keeps prices and levels under
 * keys ending in Player4, while the suffix-free Rieng1InGame, Rieng2InGame and shieldInGame keys
 * are shared by both shops. Buttons pass a string to ClickShopPlayer1, which picks a Buy method.
 * That method spends TotalCoins.Static coins, raises the stored price by 1000 and the stored level
 * by 0.17, then updates the bar. Update redraws the price labels from PlayerPrefs roughly once a
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlayer4 : MonoBehaviour {

    /// <summary>
    /// Each image's fillAmount mirrors a saved level. Purchases stop once that level passes 1.
    /// </summary>
    public Image fillBarRieng1;
    public Image fillBarRieng2;
    public Image fillBarMagnet;
    public Image fillBarFastSpeed;
    public Image fillBarX2Coin;
    public Image fillShield;

    public Text rieng1Cost;
    public Text rieng2Cost;
    public Text magnetCost;
    public Text fastSpeedCost;
    public Text x2CoinCost;
    public Text shieldCost;

    /// <summary>
    /// A panel that Start hides. Any refused purchase shows it, whether for lack of coins or
    /// because the item is maxed.
    /// </summary>
    public GameObject getMoreGold;

    void Start()
    {
        // Missing keys read as 0, so a player with no purchases sees empty bars.
        fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0);
        fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0);
        fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0);
        fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0);
        fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0);
        fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0);

        getMoreGold.SetActive(false);
    }

    /// <summary>
    /// The moment of the last label refresh. Because it begins at 0, no label is written until more
    /// than one second after the level loads.
    /// </summary>
    float lastTime;
    void Update()
    {
        // Limits the label refresh to about once per second, so a price raised by a purchase may
        // lag on screen by up to a second.
        if ((Time.timeSinceLevelLoad) - lastTime > 1)
        {
            // A level equal to 1 still counts as buyable here, matching the Buy checks. Only
            // values above 1 print Full.
            if (PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0) <= 1)
            {
                // The fallback 2000 must match the fallback in BuyRieng1Power, or the label and
                // the charge disagree before the first purchase.
                rieng1Cost.text = string.Empty + PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000);
            }
            else
            {
                rieng1Cost.text = "Full";
            }
            //rieng 2
            if (PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0) <= 1)
            {
                rieng2Cost.text = string.Empty + PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000);
            }
            else
            {
                rieng2Cost.text = "Full";
            }
            //magnet
            if (PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0) <= 1)
            {
                magnetCost.text = string.Empty + PlayerPrefs.GetInt("MagnetCostPlayer4", 2000);
            }
            else
            {
                magnetCost.text = "Full";
            }
            //fast speed
            if (PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0) <= 1)
            {
                fastSpeedCost.text = string.Empty + PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000);
            }
            else
            {
                fastSpeedCost.text = "Full";
            }
            //x2 Coin
            if (PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0) <= 1)
            {
                x2CoinCost.text = string.Empty + PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000);
            }
            else
            {
                x2CoinCost.text = "Full";
            }
            //shield
            if (PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0) <= 1)
            {
                // The lowercase shieldCostPlayer4 key is distinct from a capitalised one in
                // PlayerPrefs, so BuyShield must use this same spelling.
                shieldCost.text = string.Empty + PlayerPrefs.GetInt("shieldCostPlayer4", 1000);
            }
            else
            {
                shieldCost.text = "Full";
            }

            lastTime = Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// The Click sound follows the Buy call, so it plays on both success and refusal. Unknown
    /// strings fall through silently.
    /// </summary>
    public void ClickShopPlayer1(string button)
    {
        switch (button)
        {
            case "BuyRieng1":
                BuyRieng1Power();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyRieng2":
                BuyRieng2Power();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyMagnet":
                BuyMagnetPower();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyFastSpeed":
                BuyFastSpeedPower();
                SoundController.Instance.playSoundFromName("Click");
                break;
            case "BuyX2Coin":
                BuyX2Coin();
                SoundController.Instance.playSoundFromName("Click");
                break;
            // BuyInvisible is the string that triggers the shield purchase.
            case "BuyInvisible":
                BuyShield();
                SoundController.Instance.playSoundFromName("Click");
                break;
        }
    }
    /// <summary>
    /// Both conditions must hold: enough coins and a level of at most 1. Starting from 0, the sixth
    /// purchase lifts the level to 1.02, after which the item is Full. The six prices are 2000,
    /// 3000, up to 7000.
    /// </summary>
    private void BuyRieng1Power()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000)
            && PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0) <= 1)
        {
            // The charge must come before the price increase on the next line, since both read the
            // same key.
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000));
            PlayerPrefs.SetInt("Rieng1CostPlayer4", PlayerPrefs.GetInt("Rieng1CostPlayer4", 2000) + 1000);
            // Uses the same suffix-free key as ShopPlayer3, so purchases in either shop add 0.5 to
            // it from a default of 1.
            PlayerPrefs.SetFloat("Rieng1InGame", PlayerPrefs.GetFloat("Rieng1InGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("Rieng1PowerPlayer4", PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0) + 0.17F);
            // The bar is set from the freshly stored level rather than a local copy, so it stays
            // equal to what Start reads later.
            fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// Identical rules, but the price starts at 3000, so the sixth purchase costs 8000.
    /// </summary>
    private void BuyRieng2Power()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000)
            && PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000));
            PlayerPrefs.SetInt("Rieng2CostPlayer4", PlayerPrefs.GetInt("Rieng2CostPlayer4", 3000) + 1000);
            PlayerPrefs.SetFloat("Rieng2InGame", PlayerPrefs.GetFloat("Rieng2InGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("Rieng2PowerPlayer4", PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0) + 0.17F);
            fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }

    }
    /// <summary>
    /// Unlike Rieng1, Rieng2 and Shield, this purchase writes no shared in-game value.
    /// </summary>
    private void BuyMagnetPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("MagnetCostPlayer4", 2000)
            && PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("MagnetCostPlayer4", 2000));
            PlayerPrefs.SetInt("MagnetCostPlayer4", PlayerPrefs.GetInt("MagnetCostPlayer4", 2000) + 1000);
            PlayerPrefs.SetFloat("MagnetPowerPlayer4", PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0) + 0.17F);
            fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// The price starts at 3000, and only the Player4 keys are touched.
    /// </summary>
    private void BuyFastSpeedPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000)
            && PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000));
            PlayerPrefs.SetInt("FastSpeedCostPlayer4", PlayerPrefs.GetInt("FastSpeedCostPlayer4", 3000) + 1000);
            PlayerPrefs.SetFloat("FastSpeedPowerPlayer4", PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0) + 0.17F);
            fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// The price starts at 2000, and only the Player4 keys are touched.
    /// </summary>
    private void BuyX2Coin()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000)
            && PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000));
            PlayerPrefs.SetInt("X2CoinCostPlayer4", PlayerPrefs.GetInt("X2CoinCostPlayer4", 2000) + 1000);
            PlayerPrefs.SetFloat("X2CoinPowerPlayer4", PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0) + 0.17F);
            fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// The price runs 1000 to 6000 across six buys. Each buy also adds 0.5 to the shieldInGame
    /// value shared with ShopPlayer3.
    /// </summary>
    private void BuyShield()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("shieldCostPlayer4", 1000)
            && PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("shieldCostPlayer4", 1000));
            PlayerPrefs.SetInt("shieldCostPlayer4", PlayerPrefs.GetInt("shieldCostPlayer4", 1000) + 1000);
            PlayerPrefs.SetFloat("shieldInGame", PlayerPrefs.GetFloat("shieldInGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("ShieldPowerPlayer4", PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0) + 0.17F);
            fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer4", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
}
