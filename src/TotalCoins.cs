/*
 * Keeps coin and diamond balances in PlayerPrefs under TotalCoins and TotalDiamons, copies them
 * into public fields and on-screen text, and exposes them to other scripts through Static. Each
 * add or subtract writes the stored value first and then refreshes the field and label.
 */
using UnityEngine;
using UnityEngine.UI;


public class TotalCoins : MonoBehaviour
{
    public static TotalCoins Static;
    public Text totalCoinsText;
    public Text totalDiamondText;
    public int totalCoins;
    public int totalDiamons;
    int coinsIn;

    void Awake()
    {
        Static = this;


    }
    void Start()
    {
        UpdateCoins();
        UpdateDiamons();

        // Writes back the value just read so both keys exist, stored as 0 when they were absent.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0));
        PlayerPrefs.SetInt("TotalDiamons", PlayerPrefs.GetInt("TotalDiamons", 0));

        Static = GetComponent<TotalCoins>();
    }

    public void UpdateCoins()
    {
        // The field adds AddMissionCoins, but the label shows only the stored TotalCoins. With 200
        // stored and 50 mission coins, totalCoins is 250 and the text reads 200.
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0) + PlayerPrefs.GetInt("AddMissionCoins", 0);
        totalCoinsText.text = "" + PlayerPrefs.GetInt("TotalCoins", 0);
    }

    public void UpdateDiamons()
    {
        totalDiamons = PlayerPrefs.GetInt("TotalDiamons", 0);
        totalDiamondText.text = "" + PlayerPrefs.GetInt("TotalDiamons", 0);

    }


    public void AddCoins(int AddingCoins)
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + AddingCoins);
        UpdateCoins();
    }

    /// <summary>
    /// Nothing here stops the balance going below zero; BuyPlayer1 checks totalCoins before calling
    /// this.
    /// </summary>
    public void SuptractCoins(int SuptractingCoins)
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - SuptractingCoins);
        UpdateCoins();
    }
    public void AddDiamond(int AddingDiamond)
    {
        PlayerPrefs.SetInt("TotalDiamons", PlayerPrefs.GetInt("TotalDiamons", 0) + AddingDiamond);
        UpdateDiamons();
    }

    public void SuptractDiamond(int SuptractingDiamond)
    {
        PlayerPrefs.SetInt("TotalDiamons", PlayerPrefs.GetInt("TotalDiamons", 0) - SuptractingDiamond);
        UpdateDiamons();
    }
}
