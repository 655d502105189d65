/*
 * Runs the upgrade shop for player 3. Six power-ups are bought with coins from TotalCoins.Static,
 * and each one's price and level are kept only in PlayerPrefs under keys ending in Player3. Start
 * draws the saved levels into fill bars and hides the out-of-gold panel, and Update rewrites the
 * price labels about once a second. UI buttons call ClickShopPlayer1 with a string that picks one
 * Buy method. Each Buy method checks coins and level, charges the current price, raises the price
 * by 1000, adds 0.17 to the level and redraws its bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlayer3 : MonoBehaviour {
    /// <summary>
    /// Each bar shows a power-up's saved level; 0 is empty, and a level above 1 means no more
    /// purchases are allowed.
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
    /// Hidden in Start and shown by any Buy method whose purchase is refused, whether the coins are
    /// short or the item is already full.
    /// </summary>
    public GameObject getMoreGold;

    void Start()
    {
        fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0);
        fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0);
        fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0);
        fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0);
        fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0);
        fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0);

        getMoreGold.SetActive(false);
    }
    /// <summary>
    /// Time of the last label refresh. It starts at 0, so the first refresh waits until more than a
    /// second has passed since the level loaded, and until then the labels keep their editor text.
    /// </summary>
    float lastTime;
    void Update()
    {
        // Reads PlayerPrefs about once per second instead of every frame, so a new price after a
        // purchase can take up to about a second to appear.
        if((Time.timeSinceLevelLoad) - lastTime > 1)
        {
            // Uses the same threshold as the Buy methods: a level of 1 or less shows a price, and
            // only a level above 1 shows Full.
            if (PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0) <= 1)
            {
                // Concatenating with string.Empty turns the int price into text. The default 2000
                // equals the first price BuyRieng1Power charges.
                rieng1Cost.text = string.Empty + PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000);
            }
            else
            {
                rieng1Cost.text = "Full";
            }
//rieng 2
            if (PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0) <= 1)
            {
                rieng2Cost.text = string.Empty + PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000);
            }
            else
            {
                rieng2Cost.text = "Full";
            }
//magnet
            if (PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0) <= 1)
            {
                magnetCost.text = string.Empty + PlayerPrefs.GetInt("MagnetCostPlayer3", 2000);
            }
            else
            {
                magnetCost.text = "Full";
            }
//fast speed
            if (PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0) <= 1)
            {
                fastSpeedCost.text = string.Empty + PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000);
            }
            else
            {
                fastSpeedCost.text = "Full";
            }
//x2 Coin
            if (PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0) <= 1)
            {
                x2CoinCost.text = string.Empty + PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000);
            }
            else
            {
                x2CoinCost.text = "Full";
            }
//shield
            if (PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0) <= 1)
            {
                // The price key starts with a lowercase s while the level key uses an uppercase S.
                // PlayerPrefs keys are case-sensitive, so this spelling must match BuyShield
                // exactly.
                shieldCost.text = string.Empty + PlayerPrefs.GetInt("shieldCostPlayer3", 1000);
            }
            else
            {
                shieldCost.text = "Full";
            }

            lastTime = Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// Sends a button string to one purchase. The Click sound plays after the attempt, so a
    /// successful buy plays Buy and then Click. A string matching no case does nothing and plays no
    /// sound.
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
            // The button string BuyInvisible selects the shield purchase.
            case "BuyInvisible":
                BuyShield();
                SoundController.Instance.playSoundFromName("Click");
                break;
        }
    }
    /// <summary>
    /// Buys one level when the coins cover the current price and the level is at most 1; otherwise
    /// it only shows the out-of-gold panel. The level goes 0, 0.17, 0.34, 0.51, 0.68, 0.85, 1.02,
    /// so six purchases are possible, priced 2000 through 7000.
    /// </summary>
    private void BuyRieng1Power()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000)
            && PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0) <= 1)
        {
            // The charge reads the price before the next line raises it. Swapping the two lines
            // would charge the next level's price.
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000));
            PlayerPrefs.SetInt("Rieng1CostPlayer3", PlayerPrefs.GetInt("Rieng1CostPlayer3", 2000) + 1000);
            // Rieng1InGame has no player suffix. It starts at 1 when unset and grows by 0.5 per
            // purchase, for example 1.5 and then 2, and any shop writing this key shares it.
            PlayerPrefs.SetFloat("Rieng1InGame", PlayerPrefs.GetFloat("Rieng1InGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("Rieng1PowerPlayer3", PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0) + 0.17F);
            // Redraws the bar from the value just saved, so it matches what Start will load next
            // time.
            fillBarRieng1.fillAmount = PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();

            Debug.Log(PlayerPrefs.GetFloat("MagnetCount_Ingame", 1f));
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// Follows the rules of BuyRieng1Power, but the first price is 3000, so six purchases cost 3000
    /// through 8000.
    /// </summary>
    private void BuyRieng2Power()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000)
            && PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000));
            PlayerPrefs.SetInt("Rieng2CostPlayer3", PlayerPrefs.GetInt("Rieng2CostPlayer3", 3000) + 1000);
            PlayerPrefs.SetFloat("Rieng2InGame", PlayerPrefs.GetFloat("Rieng2InGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("Rieng2PowerPlayer3", PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0) + 0.17F);
            fillBarRieng2.fillAmount = PlayerPrefs.GetFloat("Rieng2PowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }

    }
    /// <summary>
    /// Magnet has no shared in-game key; a purchase changes only the price, the level and the bar.
    /// </summary>
    private void BuyMagnetPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("MagnetCostPlayer3", 2000)
            && PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("MagnetCostPlayer3", 2000));
            PlayerPrefs.SetInt("MagnetCostPlayer3", PlayerPrefs.GetInt("MagnetCostPlayer3", 2000) + 1000);
            PlayerPrefs.SetFloat("MagnetPowerPlayer3", PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0) + 0.17F);
            fillBarMagnet.fillAmount = PlayerPrefs.GetFloat("MagnetPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// Starts at 3000 like Rieng2, and changes only the Player3 keys.
    /// </summary>
    private void BuyFastSpeedPower()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000)
            && PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000));
            PlayerPrefs.SetInt("FastSpeedCostPlayer3", PlayerPrefs.GetInt("FastSpeedCostPlayer3", 3000) + 1000);
            PlayerPrefs.SetFloat("FastSpeedPowerPlayer3", PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0) + 0.17F);
            fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat("FastSpeedPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// Starts at 2000 and changes only the Player3 keys.
    /// </summary>
    private void BuyX2Coin()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000)
            && PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000));
            PlayerPrefs.SetInt("X2CoinCostPlayer3", PlayerPrefs.GetInt("X2CoinCostPlayer3", 2000) + 1000);
            PlayerPrefs.SetFloat("X2CoinPowerPlayer3", PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0) + 0.17F);
            fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat("X2CoinPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
    /// <summary>
    /// Shield starts at 1000 and rises by 1000 per purchase, 1000 through 6000 over six buys. Each
    /// buy also raises the suffix-free shieldInGame value by 0.5.
    /// </summary>
    private void BuyShield()
    {
        if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt("shieldCostPlayer3", 1000)
            && PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0) <= 1)
        {
            TotalCoins.Static.SuptractCoins(PlayerPrefs.GetInt("shieldCostPlayer3", 1000));
            PlayerPrefs.SetInt("shieldCostPlayer3", PlayerPrefs.GetInt("shieldCostPlayer3", 1000) + 1000);
            PlayerPrefs.SetFloat("shieldInGame", PlayerPrefs.GetFloat("shieldInGame", 1f) + 0.5f);
            PlayerPrefs.SetFloat("ShieldPowerPlayer3", PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0) + 0.17F);
            fillShield.fillAmount = PlayerPrefs.GetFloat("ShieldPowerPlayer3", 0);
            TotalCoins.Static.UpdateCoins();
            SoundController.Instance.playSoundFromName("Buy");
        }
        else
        {
            getMoreGold.SetActive(true);
        }
    }
}
