/*
 * Player 2 copy of the upgrade shop, with the same six upgrades, prices and 0.17 level steps,
 * stored under keys ending in Player2. Start loads the bars and Update refreshes the labels about
 * once a second. The in-game values it raises, Rieng1InGame, Rieng2InGame and shieldInGame, are
 * the same keys ShopPlayer1 writes, so purchases in either shop add to them; here each step is
 * 0.5. Coins come from the shared TotalCoins.Static.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopPlayer2 : MonoBehaviour
{

	public Image fillBarRieng1, fillBarRieng2, fillBarMagnet, fillBarFastSpeed, fillBarX2Coin, fillShield;

	public Text rieng1Cost, rieng2Cost, magnetCost, fastSpeedCost, x2CoinCost, shieldCost;
	public GameObject getMoreGold;
	/// <summary>
	/// Zero at first, so the labels are first refreshed after one second of the level.
	/// </summary>
	private float lastTime;

	void Start ()
	{
		fillBarRieng1.fillAmount = PlayerPrefs.GetFloat ("Rieng1PowerPlayer2", 0f);
		fillBarRieng2.fillAmount = PlayerPrefs.GetFloat ("Rieng2PowerPlayer2", 0f);
		fillBarMagnet.fillAmount = PlayerPrefs.GetFloat ("MagnetPowerPlayer2", 0f);
		fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat ("FastSpeedPowerPlayer2", 0f);
		fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat ("X2CoinPowerPlayer2", 0f);
		fillShield.fillAmount = PlayerPrefs.GetFloat ("ShieldPowerPlayer2", 0f);
		// Hidden after the bars are filled; only a failed purchase shows it again.
		getMoreGold.SetActive (false);
	}
	/// <summary>
	/// Runs the label refresh only once more than a second has passed since lastTime.
	/// </summary>
	void Update ()
	{
		// Update Cost of each upgrade
		if (Time.timeSinceLevelLoad - lastTime > 1f) {
			// A level of 1 or below shows the next price and anything above 1 shows Full, matching
			// the purchase guard.
			if (PlayerPrefs.GetFloat ("Rieng1PowerPlayer2", 0f) <= 1f) {
				rieng1Cost.text = "" + PlayerPrefs.GetInt ("Rieng1CostPlayer2", 2000);
			} else {
				rieng1Cost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("Rieng2PowerPlayer2", 0f) <= 1f) {
				rieng2Cost.text = "" + PlayerPrefs.GetInt ("Rieng2CostPlayer2", 3000);
			} else {
				rieng2Cost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("MagnetPowerPlayer2", 0f) <= 1f) {
				magnetCost.text = "" + PlayerPrefs.GetInt ("MagnetCostPlayer2", 2000);
			} else {
				magnetCost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("FastSpeedPowerPlayer2", 0f) <= 1f) {
				fastSpeedCost.text = "" + PlayerPrefs.GetInt ("FastSpeedCostPlayer2", 3000);
			} else {
				fastSpeedCost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("X2CoinPowerPlayer2", 0f) <= 1f) {
				x2CoinCost.text = "" + PlayerPrefs.GetInt ("X2CoinCostPlayer2", 2000);
			} else {
				x2CoinCost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("ShieldPowerPlayer2", 0f) <= 1f) {
				// The cost key uses lowercase shieldCostPlayer2, the same spelling BuyShield reads
				// and writes.
				shieldCost.text = "" + PlayerPrefs.GetInt ("shieldCostPlayer2", 1000);
			} else {
				shieldCost.text = "Full";
			}
			lastTime = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// Named ClickShopPlayer1 here too, so button events must target that name. Unknown names do
	/// nothing, and the click sound follows each purchase attempt.
	/// </summary>
	public void ClickShopPlayer1 (string button)
	{
		switch (button) {
		case "BuyRieng1":
			{
				BuyRieng1Power ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		case "BuyRieng2":
			{
				BuyRieng2Power ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		case "BuyMagnet":
			{
				BuyMagnetPower ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		case "BuyFastSpeed":
			{
				BuyFastSpeedPower ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		case "BuyX2Coin":
			{
				BuyX2Coin ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		// BuyInvisible routes to the shield upgrade.
		case "BuyInvisible":
			{
				BuyShield ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		}
	}
	/// <summary>
	/// With defaults, 2000 coins buys level 0.17 and raises the cost to 3000; six buys reach 1.02
	/// and stop further purchases. Rieng1InGame, default 1, becomes 1.5 after one buy here.
	/// </summary>
	void BuyRieng1Power ()
	{
		// Being short of coins and being already full both show getMoreGold.
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("Rieng1CostPlayer2", 2000) && PlayerPrefs.GetFloat ("Rieng1PowerPlayer2", 0f) <= 1f) {
			// The old price is subtracted before the stored cost rises by 1000.
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("Rieng1CostPlayer2", 2000));
			PlayerPrefs.SetInt ("Rieng1CostPlayer2", PlayerPrefs.GetInt ("Rieng1CostPlayer2", 2000) + 1000);
			// Adds 0.5, fifty times the 0.01 step ShopPlayer1 uses for the same key.
			PlayerPrefs.SetFloat ("Rieng1InGame", PlayerPrefs.GetFloat ("Rieng1InGame", 1f) + 0.5f);
			// fill bar
			PlayerPrefs.SetFloat ("Rieng1PowerPlayer2", PlayerPrefs.GetFloat ("Rieng1PowerPlayer2", 0f) + 0.17f);
			// The bar updates immediately from the saved level.
			fillBarRieng1.fillAmount = PlayerPrefs.GetFloat ("Rieng1PowerPlayer2", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from 3000 coins, adding 0.5 to Rieng2InGame.
	/// </summary>
	void BuyRieng2Power ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("Rieng2CostPlayer2", 3000) && PlayerPrefs.GetFloat ("Rieng2PowerPlayer2", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("Rieng2CostPlayer2", 3000));
			PlayerPrefs.SetInt ("Rieng2CostPlayer2", PlayerPrefs.GetInt ("Rieng2CostPlayer2", 3000) + 1000);
			PlayerPrefs.SetFloat ("Rieng2InGame", PlayerPrefs.GetFloat ("Rieng2InGame", 1f) + 0.5f);
			// fill bar
			PlayerPrefs.SetFloat ("Rieng2PowerPlayer2", PlayerPrefs.GetFloat ("Rieng2PowerPlayer2", 0f) + 0.17f);
			fillBarRieng2.fillAmount = PlayerPrefs.GetFloat ("Rieng2PowerPlayer2", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from 2000 coins; this method changes no in-game value, only the cost and the
	/// level.
	/// </summary>
	void BuyMagnetPower ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("MagnetCostPlayer2", 2000) && PlayerPrefs.GetFloat ("MagnetPowerPlayer2", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("MagnetCostPlayer2", 2000));
			PlayerPrefs.SetInt ("MagnetCostPlayer2", PlayerPrefs.GetInt ("MagnetCostPlayer2", 2000) + 1000);
			// fill bar
			PlayerPrefs.SetFloat ("MagnetPowerPlayer2", PlayerPrefs.GetFloat ("MagnetPowerPlayer2", 0f) + 0.17f);
			fillBarMagnet.fillAmount = PlayerPrefs.GetFloat ("MagnetPowerPlayer2", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same as the magnet upgrade but from 3000 coins, also with no in-game value change.
	/// </summary>
	void BuyFastSpeedPower ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("FastSpeedCostPlayer2", 3000) && PlayerPrefs.GetFloat ("FastSpeedPowerPlayer2", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("FastSpeedCostPlayer2", 3000));
			PlayerPrefs.SetInt ("FastSpeedCostPlayer2", PlayerPrefs.GetInt ("FastSpeedCostPlayer2", 3000) + 1000);
			//fill Bar
			PlayerPrefs.SetFloat ("FastSpeedPowerPlayer2", PlayerPrefs.GetFloat ("FastSpeedPowerPlayer2", 0f) + 0.17f);
			fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat ("FastSpeedPowerPlayer2", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from 2000 coins; no in-game value is changed.
	/// </summary>
	void BuyX2Coin ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("X2CoinCostPlayer2", 2000) && PlayerPrefs.GetFloat ("X2CoinPowerPlayer2", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("X2CoinCostPlayer2", 2000));
			PlayerPrefs.SetInt ("X2CoinCostPlayer2", PlayerPrefs.GetInt ("X2CoinCostPlayer2", 2000) + 1000);
			//fill Bar
			PlayerPrefs.SetFloat ("X2CoinPowerPlayer2", PlayerPrefs.GetFloat ("X2CoinPowerPlayer2", 0f) + 0.17f);
			fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat ("X2CoinPowerPlayer2", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from 1000 coins, adding 0.5 to shieldInGame.
	/// </summary>
	void BuyShield ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("shieldCostPlayer2", 1000) && PlayerPrefs.GetFloat ("ShieldPowerPlayer2", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("shieldCostPlayer2", 1000));
			PlayerPrefs.SetInt ("shieldCostPlayer2", PlayerPrefs.GetInt ("shieldCostPlayer2", 1000) + 1000);
			// shieldInGame is shared with ShopPlayer1, which adds 0.01 per buy.
			PlayerPrefs.SetFloat ("shieldInGame", PlayerPrefs.GetFloat ("shieldInGame", 1f) + 0.5f);
			//fill Bar
			PlayerPrefs.SetFloat ("ShieldPowerPlayer2", PlayerPrefs.GetFloat ("ShieldPowerPlayer2", 0f) + 0.17f);
			fillShield.fillAmount = PlayerPrefs.GetFloat ("ShieldPowerPlayer2", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
}
