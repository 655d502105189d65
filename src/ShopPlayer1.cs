/*
 * Upgrade shop for player 1. Each of six upgrades is bought with coins, raising a saved level by
 * 0.17 and its price by 1000, and five of them also raise a separate in-game value. All state
 * lives in PlayerPrefs under keys ending in Player1, so Start loads the fill bars and Update
 * re-reads the price labels about once a second. UI buttons call ClickShopPlayer1 with a button
 * name, which routes to one private Buy method.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlayer1 : MonoBehaviour {

	public Image fillBarRieng1, fillBarRieng2, fillBarMagnet, fillBarFastSpeed, fillBarX2Coin, fillShield;

	public Text rieng1Cost, rieng2Cost, magnetCost, fastSpeedCost, x2CoinCost, shieldCost;
	public GameObject getMoreGold;
	/// <summary>
	/// Time of the last price-label refresh; because it starts at 0, the first refresh waits until
	/// one second after level load.
	/// </summary>
	private float lastTime;

	void Start ()
	{
		// The not-enough-gold panel starts hidden, and a failed purchase shows it.
		getMoreGold.SetActive (false);
		fillBarRieng1.fillAmount = PlayerPrefs.GetFloat ("Rieng1PowerPlayer1", 0f);
		fillBarRieng2.fillAmount = PlayerPrefs.GetFloat ("Rieng2PowerPlayer1", 0f);
		fillBarMagnet.fillAmount = PlayerPrefs.GetFloat ("MagnetPowerPlayer1", 0f);
		fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat ("FastSpeedPowerPlayer1", 0f);
		fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat ("X2CoinPowerPlayer1", 0f);
		fillShield.fillAmount = PlayerPrefs.GetFloat ("ShieldPowerPlayer1", 0f);
	}
	/// <summary>
	/// Refreshes the six labels only when more than a second has passed since lastTime, which keeps
	/// PlayerPrefs reads off most frames.
	/// </summary>
	void Update ()
	{
		// Update Cost of each upgrade
		if (Time.timeSinceLevelLoad - lastTime > 1f) {
			// A level up to 1 still accepts purchases, so the price is shown; above 1 the label
			// reads Full.
			if (PlayerPrefs.GetFloat ("Rieng1PowerPlayer1", 0f) <= 1f) {
				rieng1Cost.text = "" + PlayerPrefs.GetInt ("Rieng1CostPlayer1", 2000);
			} else {
				rieng1Cost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("Rieng2PowerPlayer1", 0f) <= 1f) {
				rieng2Cost.text = "" + PlayerPrefs.GetInt ("Rieng2CostPlayer1", 3000);
			} else {
				rieng2Cost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("MagnetPowerPlayer1", 0f) <= 1f) {
				magnetCost.text = "" + PlayerPrefs.GetInt ("MagnetCostPlayer1", 2000);
			} else {
				magnetCost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("FastSpeedPowerPlayer1", 0f) <= 1f) {
				fastSpeedCost.text = "" + PlayerPrefs.GetInt ("FastSpeedCostPlayer1", 3000);
			} else {
				fastSpeedCost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("X2CoinPowerPlayer1", 0f) <= 1f) {
				x2CoinCost.text = "" + PlayerPrefs.GetInt ("X2CoinCostPlayer1", 2000);
			} else {
				x2CoinCost.text = "Full";
			}
			if (PlayerPrefs.GetFloat ("ShieldPowerPlayer1", 0f) <= 1f) {
				// The cost key begins with a lowercase s while the level key is capitalised.
				// PlayerPrefs keys are case-sensitive, so BuyShield must use the same spellings.
				shieldCost.text = "" + PlayerPrefs.GetInt ("shieldCostPlayer1", 1000);
			} else {
				shieldCost.text = "Full";
			}
			lastTime = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// An unknown button name matches no case and does nothing. The click sound plays after each
	/// purchase attempt, whether it succeeded or not.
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
		// This button name buys the shield upgrade.
		case "BuyInvisible":
			{
				BuyShield ();
				SoundController.Instance.playSoundFromName("Click");
			}
			break;
		}
	}
	/// <summary>
	/// Example with defaults: the first buy needs 2000 coins, then the cost becomes 3000 and the
	/// level 0.17. Levels go 0.17, 0.34, 0.51, 0.68, 0.85, 1.02. The sixth buy is still allowed at
	/// 0.85 and pushes the level past 1, so there are six buys in all, priced 2000 to 7000 and
	/// 27000 in total.
	/// </summary>
	void BuyRieng1Power ()
	{
		// Too few coins and an already full level both land in the else branch, so both show the
		// same get-more-gold panel.
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("Rieng1CostPlayer1", 2000) && PlayerPrefs.GetFloat ("Rieng1PowerPlayer1", 0f) <= 1f) {
			// The cost is subtracted before it is raised, so the player pays the old price.
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("Rieng1CostPlayer1", 2000));
			PlayerPrefs.SetInt ("Rieng1CostPlayer1", PlayerPrefs.GetInt ("Rieng1CostPlayer1", 2000) + 1000);
			// This in-game value defaults to 1 and grows by 0.01 per purchase; its key has no
			// Player1 suffix.
			PlayerPrefs.SetFloat ("Rieng1InGame", PlayerPrefs.GetFloat ("Rieng1InGame", 1f) + 0.01f);
			// fill bar
			PlayerPrefs.SetFloat ("Rieng1PowerPlayer1", PlayerPrefs.GetFloat ("Rieng1PowerPlayer1", 0f) + 0.17f);
			// The bar mirrors the stored level right away instead of waiting for the next Start.
			fillBarRieng1.fillAmount = PlayerPrefs.GetFloat ("Rieng1PowerPlayer1", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}


	/// <summary>
	/// Same flow as BuyRieng1Power, but starting at 3000 coins, so six buys cost 3000 to 8000.
	/// </summary>
	void BuyRieng2Power ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("Rieng2CostPlayer1", 3000) && PlayerPrefs.GetFloat ("Rieng2PowerPlayer1", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("Rieng2CostPlayer1", 3000));
			PlayerPrefs.SetInt ("Rieng2CostPlayer1", PlayerPrefs.GetInt ("Rieng2CostPlayer1", 3000) + 1000);
			PlayerPrefs.SetFloat ("Rieng2InGame", PlayerPrefs.GetFloat ("Rieng2InGame", 1f) + 0.01f);
			// fill bar
			PlayerPrefs.SetFloat ("Rieng2PowerPlayer1", PlayerPrefs.GetFloat ("Rieng2PowerPlayer1", 0f) + 0.17f);
			fillBarRieng2.fillAmount = PlayerPrefs.GetFloat ("Rieng2PowerPlayer1", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}


	/// <summary>
	/// Same flow from 2000 coins; its in-game key is MagnetCount_Ingame rather than a name ending
	/// in InGame.
	/// </summary>
	void BuyMagnetPower ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("MagnetCostPlayer1", 2000) && PlayerPrefs.GetFloat ("MagnetPowerPlayer1", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("MagnetCostPlayer1", 2000));
			PlayerPrefs.SetInt ("MagnetCostPlayer1", PlayerPrefs.GetInt ("MagnetCostPlayer1", 2000) + 1000);
			PlayerPrefs.SetFloat ("MagnetCount_Ingame", PlayerPrefs.GetFloat ("MagnetCount_Ingame", 1f) + 0.01f);
			// fill bar
			PlayerPrefs.SetFloat ("MagnetPowerPlayer1", PlayerPrefs.GetFloat ("MagnetPowerPlayer1", 0f) + 0.17f);
			fillBarMagnet.fillAmount = PlayerPrefs.GetFloat ("MagnetPowerPlayer1", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from 3000 coins, raising FastSpeedInGame.
	/// </summary>
	void BuyFastSpeedPower ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("FastSpeedCostPlayer1", 3000) && PlayerPrefs.GetFloat ("FastSpeedPowerPlayer1", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("FastSpeedCostPlayer1", 3000));
			PlayerPrefs.SetInt ("FastSpeedCostPlayer1", PlayerPrefs.GetInt ("FastSpeedCostPlayer1", 3000) + 1000);
			PlayerPrefs.SetFloat ("FastSpeedInGame", PlayerPrefs.GetFloat ("FastSpeedInGame", 1f) + 0.01f);
			//fill Bar
			PlayerPrefs.SetFloat ("FastSpeedPowerPlayer1", PlayerPrefs.GetFloat ("FastSpeedPowerPlayer1", 0f) + 0.17f);
			fillBarFastSpeed.fillAmount = PlayerPrefs.GetFloat ("FastSpeedPowerPlayer1", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from 2000 coins; the in-game key is spelled X2coinInGame with a lowercase c.
	/// </summary>
	void BuyX2Coin ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("X2CoinCostPlayer1", 2000) && PlayerPrefs.GetFloat ("X2CoinPowerPlayer1", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("X2CoinCostPlayer1", 2000));
			PlayerPrefs.SetInt ("X2CoinCostPlayer1", PlayerPrefs.GetInt ("X2CoinCostPlayer1", 2000) + 1000);
			PlayerPrefs.SetFloat ("X2coinInGame", PlayerPrefs.GetFloat ("X2coinInGame", 1f) + 0.01f);
			//fill Bar
			PlayerPrefs.SetFloat ("X2CoinPowerPlayer1", PlayerPrefs.GetFloat ("X2CoinPowerPlayer1", 0f) + 0.17f);
			fillBarX2Coin.fillAmount = PlayerPrefs.GetFloat ("X2CoinPowerPlayer1", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
	/// <summary>
	/// Same flow from the lowest starting price, 1000 coins, so six buys cost 1000 to 6000.
	/// </summary>
	void BuyShield ()
	{
		if (TotalCoins.Static.totalCoins >= PlayerPrefs.GetInt ("shieldCostPlayer1", 1000) && PlayerPrefs.GetFloat ("ShieldPowerPlayer1", 0f) <= 1f) {
			TotalCoins.Static.SuptractCoins (PlayerPrefs.GetInt ("shieldCostPlayer1", 1000));
			PlayerPrefs.SetInt ("shieldCostPlayer1", PlayerPrefs.GetInt ("shieldCostPlayer1", 1000) + 1000);
			PlayerPrefs.SetFloat ("shieldInGame", PlayerPrefs.GetFloat ("shieldInGame", 1f) + 0.01f);
			//fill Bar
			PlayerPrefs.SetFloat ("ShieldPowerPlayer1", PlayerPrefs.GetFloat ("ShieldPowerPlayer1", 0f) + 0.17f);
			fillShield.fillAmount = PlayerPrefs.GetFloat ("ShieldPowerPlayer1", 0f);
			TotalCoins.Static.UpdateCoins ();
			SoundController.Instance.playSoundFromName ("Buy");
		} else {
			getMoreGold.SetActive (true);
		}
	}
}
