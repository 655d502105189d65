/*
 * Runs the in-game power-up timer on one shared fill bar. Start reads duration multipliers from
 * PlayerPrefs and shows only the default icon. Each frame, Skill drains the bar once for every
 * active indicator flag held by PlayerController, SkinManager, SkillConBeo, SkinTom or
 * SkinPlayer1. When the bar reaches zero, the matching flag is cleared, its icon is hidden and the
 * bar is refilled; clearing the flag is how those components learn the power has ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Image _ProgressBar; //The Actual Bar
    public Image magnet;
    public Image x2Coin;
    public Image lighting;
    public Image Shuriken;
    public Image Ice;
    public Image fire;
    public Image butterfly;
    public Image defaut;
    public float magnetValue;
    public float X2CoinValue;
    public float shurikenValue;
    public float lightingValue;
    public float fireValue;
    public float butterflyValue;
    private PlayerController playerController;

    void Start()
    {
        // Multipliers default to 1, so with nothing saved each power lasts five seconds. The skin
        // powers add their saved upgrade value to that base of 1.
        magnetValue = PlayerPrefs.GetFloat("MagnetCount_Ingame", 1);
        X2CoinValue = PlayerPrefs.GetFloat("X2coinInGame", 1);
        shurikenValue = 1 + PlayerPrefs.GetFloat("Rieng2PowerPlayer1", 0);
        butterflyValue = 1 + PlayerPrefs.GetFloat("Rieng2PowerPlayer2", 0);
        fireValue = 1 + PlayerPrefs.GetFloat("Rieng1PowerPlayer3", 0);
        lightingValue = 1 + PlayerPrefs.GetFloat("Rieng2PowerPlayer4", 0);
        // Skill reads this every frame, so a PlayerController must exist in the scene when Start
        // runs.
        playerController = FindObjectOfType<PlayerController>();
        magnet.enabled = false;
        x2Coin.enabled = false;
        lighting.enabled = false;
        Shuriken.enabled = false;
        Ice.enabled = false;
        fire.enabled = false;
        this.butterfly.enabled = false;
        defaut.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        Skill();
    }

    void Skill()
    {
        if (playerController.isMagnetIndicator)
        {
            magnet.enabled = true;
            // The drain rate is 1 / (value * 5) per second: a magnetValue of 2 gives 0.1 per
            // second, which empties a full bar in 10 seconds.
            _ProgressBar.fillAmount -= 1.0f / (magnetValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            // Image.fillAmount is clamped to the range 0 to 1, so the drain lands exactly on 0
            // rather than going negative.
            if (_ProgressBar.fillAmount == 0.0f)
            {
                playerController.isMagnetIndicator = false;
                magnet.enabled = false;
                _ProgressBar.fillAmount = 1;
                defaut.enabled = true;
            }
        }
        // Every branch subtracts from the same bar, so with magnet and x2 both active at value 1
        // the bar drains at 0.4 per second. Whichever subtraction brings it to zero clears only
        // that branch's flag and refills the bar; the other power keeps draining from full.
        if (playerController.isX2CoinIndicator)
        {
            x2Coin.enabled = true;
            _ProgressBar.fillAmount -= 1.0f / (X2CoinValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                x2Coin.enabled = false;
                playerController.isX2CoinIndicator = false;
                _ProgressBar.fillAmount = 1;
                defaut.enabled = true;
            }
        }
        if (SkinManager.Static.isShurikenIndicator)
        {
            Shuriken.enabled = true;
            _ProgressBar.fillAmount -= 1.0f / (shurikenValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                Shuriken.enabled = false;
                SkinManager.Static.isShurikenIndicator = false;
                _ProgressBar.fillAmount = 1;
                defaut.enabled = true;
            }
        }

        if (SkinManager.Static.isFireIndicator)
        {
            fire.enabled = true;
            _ProgressBar.fillAmount -= 1.0f / (fireValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                fire.enabled = false;
                SkinManager.Static.isFireIndicator = false;
                _ProgressBar.fillAmount = 1;
                defaut.enabled = true;
            }
        }

        if (SkinManager.Static.isLightingIndicator)
        {
            lighting.enabled = true;
            _ProgressBar.fillAmount -= 1.0f / (lightingValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                lighting.enabled = false;
                SkinManager.Static.isLightingIndicator = false;
                _ProgressBar.fillAmount = 1;
                defaut.enabled = true;
            }
        }

        // The null checks let this run when no SkillConBeo instance exists, and the same holds for
        // SkinTom and SkinPlayer1 below. The Beo and Tom timers use magnetValue as their
        // multiplier and switch no icons.
        if (SkillConBeo.Static != null && SkillConBeo.Static.isBeoIndicator)
        {
            _ProgressBar.fillAmount -= 1.0f / (magnetValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                SkillConBeo.Static.isBeoIndicator = false;
                _ProgressBar.fillAmount = 1;
            }
        }
        if (SkinTom.Static != null && SkinTom.Static.isSkinTomIndicator)
        {
            _ProgressBar.fillAmount -= 1.0f / (magnetValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                SkinTom.Static.isSkinTomIndicator = false;
                _ProgressBar.fillAmount = 1;
            }
        }
        if (SkinPlayer1.Static != null && SkinPlayer1.Static.isFlyIndicator)
        {
            this.butterfly.enabled = true;
            _ProgressBar.fillAmount -= 1.0f / (butterflyValue * 5f) * Time.deltaTime; // Calculates the percentage of the bar. ! NEVER divide with Time.deltaTime !

            if (_ProgressBar.fillAmount == 0.0f)
            {
                this.butterfly.enabled = false;
                SkinPlayer1.Static.isFlyIndicator = false;
                _ProgressBar.fillAmount = 1;
                defaut.enabled = true;
            }
        }
    }
}
