/*
 * Runs the coin and diamond store. ClickBuy trades a listDiamondCoin pack of diamonds for coins.
 * BuyDiamond and RemoveAds pass product ids to Purchaser, and OnPurchaseComplete credits coins or
 * turns ads off once it receives a purchase result. ViewVideoAds shows a rewarded video whose
 * outcome arrives in HandleShowResult.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Unity.Lang;

/// <summary>
/// One pack holds the diamonds spent and the coins received; it is serializable so listDiamondCoin
/// can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class DiamondCoin
{
	public int diamond;
	public int coin;
}
public class BuyCoinWithDiamond : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it refers to the last instance that woke.
	/// </summary>
	public static BuyCoinWithDiamond controls;
	public List<DiamondCoin> listDiamondCoin ;
	public int coinRewardVideo = 100;
	string zoneId = "rewardedVideo";

	/// <summary>
	/// Entry i is the suffix of the product id BuyDiamond(i) sends and also the coin amount
	/// OnPurchaseComplete credits, so entries 0 to 4 must follow the order of the five consumable
	/// constants.
	/// </summary>
	public int[] valueDiamond;

	public GameObject objRemoveAds;

	void Awake(){
		controls = this;
	}

	void Start()
	{
		if (Utils.GetInt ("RemoveAds") > 0) {
			objRemoveAds.SetActive (false);
		} 
	}


	public void ClickBuy(int typeBuy)
	{
		// typeBuy indexes listDiamondCoin directly, so an out-of-range value throws.
		BuyCoin (listDiamondCoin [typeBuy].diamond, listDiamondCoin [typeBuy].coin);
	}
	public void ViewVideoAds()
	{
		var options = new ShowOptions {resultCallback = HandleShowResult};
		Advertisement.Show(zoneId, options);
	}
	public void BuyCoin(int Diamond,int ValueCoin)
	{
		// With too few diamonds nothing happens, not even the click sound.
		if (TotalCoins.Static.totalDiamons >= Diamond) {
			SoundController.Instance.playSoundFromName("Click");
			TotalCoins.Static.SuptractDiamond (Diamond);
			TotalCoins.Static.AddCoins (ValueCoin);
		}

	}
	public void BuyDiamond(int index)
	{
		SoundController.Instance.playSoundFromName("Click");
		string id = "com.fentavik.ninjachipmunk.gold"+valueDiamond[index];
		Purchaser.m_Instance.BuyProductID(id);
	}

	public void RemoveAds()
	{
		Purchaser.m_Instance.BuyProductID(Purchaser.kProductIDNonConsumableRemoveAds);
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished video pays coinRewardVideo, which is 100 by default.
		case ShowResult.Finished:
			TotalCoins.Static.AddCoins(coinRewardVideo);
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}

	public void OnPurchaseComplete(bool isSuccessful, string productId){
		// Failed purchases and unrecognised ids have no effect.
		if (isSuccessful) {
			if (productId == Purchaser.kProductIDConsumableGold1000) {
				TotalCoins.Static.AddCoins (valueDiamond[0]);
				SoundController.Instance.playSoundFromName ("Buy");
			}
			else if (productId == Purchaser.kProductIDConsumableGold5500) {
				TotalCoins.Static.AddCoins (valueDiamond[1]);
				SoundController.Instance.playSoundFromName ("Buy");
			}
			else if (productId == Purchaser.kProductIDConsumableGold14400) {
				TotalCoins.Static.AddCoins (valueDiamond[2]);
				SoundController.Instance.playSoundFromName ("Buy");
			}
			else if (productId == Purchaser.kProductIDConsumableGold32500) {
				TotalCoins.Static.AddCoins (valueDiamond[3]);
				SoundController.Instance.playSoundFromName ("Buy");
			}
			else if (productId == Purchaser.kProductIDConsumableGold63000) {
				TotalCoins.Static.AddCoins (valueDiamond[4]);
				SoundController.Instance.playSoundFromName ("Buy");
			}

			else if(productId == Purchaser.kProductIDNonConsumableRemoveAds){
				ManageGameAds.control.RemoveAllAds ();
				PlayerPrefs.SetInt ("RemoveAds", 1);
				objRemoveAds.SetActive (false);
			}
		}
	}

}
