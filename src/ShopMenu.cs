/*
 * Player-selection popup built on BasePopup. On start and on each enable it scrolls sliderMenu to
 * a player index. That index comes from the static indexPlayer when ChangeScenesEvent.eventchange
 * is Update, and otherwise from the saved "isSelecedPlayer" preference. clickButton maps a button
 * name to an EnumPlayer value, stores it in indexPlayer and "isSelecedTrialPlayer", then
 * SelectPlayer shows the matching StorePlayer entry and toggles Trial. While the popup is open
 * buttonMainMenu is hidden, and disabling restores it and reactivates levelsMap.
 */
using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;

/// <summary>
/// Shop menu.
/// </summary>
public class ShopMenu : BasePopup
{
    /// <summary>
    /// Static, so the last chosen index outlives this instance and scene loads; Start and OnEnable
    /// read it back in the Update case.
    /// </summary>
    public static int indexPlayer;
    public float[] savePowerUpPlayer;
    public GameObject[] StorePlayer;
    public GameObject Trial;
    public SliderMenu sliderMenu;
    public GameObject levelsMap;
    public GameObject buttonMainMenu;


    void Start()
    {
        if (Trial != null)
        {
            //hide the TRIAL
            Trial.SetActive(false);
        }

        if (ChangeScenesEvent.eventchange == EventChange.Update)
        {
            sliderMenu.ScrollButtonIndex(indexPlayer);
        }
        else
        {
            // Falls back to index 0 when the key has never been written.
            sliderMenu.ScrollButtonIndex(PlayerPrefs.GetInt("isSelecedPlayer", 0));
        }
    }


    /// <summary>
    /// Repeats the scroll from Start because a popup can be re-enabled many times while Start runs
    /// only once per component.
    /// </summary>
    protected  override void OnEnable()
    {
        base.OnEnable();
        buttonMainMenu.SetActive(false);

        if (ChangeScenesEvent.eventchange == EventChange.Update)
        {
            sliderMenu.ScrollButtonIndex(indexPlayer);
        }
        else
        {
            sliderMenu.ScrollButtonIndex(PlayerPrefs.GetInt("isSelecedPlayer", 0));
        }
    }

    /// <summary>
    /// Selects the player.
    /// </summary>
    public void SelectPlayer()
    {
        // Hide every entry first so that only the one for indexPlayer stays visible.
        for (int i = 0; i < StorePlayer.Length; i++)
        {
            StorePlayer[i].SetActive(false);
        }

        // Index 0 shows its entry with Trial hidden, and indices 1 to 4 also show Trial. Any other
        // index leaves all entries hidden and Trial unchanged.
        switch (indexPlayer)
        {
            case 0: StorePlayer[0].SetActive(true);
                    Trial.SetActive(false);
               break;
            case 1: StorePlayer[1].SetActive(true);
                Trial.SetActive(true);
               break;
            	
            case 2: StorePlayer[2].SetActive(true);
                Trial.SetActive(true);
               break;
            	
            case 3: StorePlayer[3].SetActive(true);
                Trial.SetActive(true);
               break;
            	
            case 4: StorePlayer[4].SetActive(true);
                Trial.SetActive(true);
               break;
        }
    }

    public void clickButton(string ButtonName)
    {
        // Names outside "Player1" to "Player5" match no case and leave the selection and saved
        // value unchanged.
        switch (ButtonName) 
            {

            // Each case stores the int value of its EnumPlayer member, so SelectPlayer's cases 0
            // to 4 must line up with that enum's numbering.
            case "Player1":
                indexPlayer = (int)EnumPlayer.RED;
                PlayerPrefs.SetInt("isSelecedTrialPlayer", indexPlayer);
                SelectPlayer();
                break;

            case "Player2":
                indexPlayer = (int)EnumPlayer.BLACK;
                PlayerPrefs.SetInt("isSelecedTrialPlayer", indexPlayer);
                SelectPlayer();
                break;

            case "Player3":
                indexPlayer = (int)EnumPlayer.BLUE;
                PlayerPrefs.SetInt("isSelecedTrialPlayer", indexPlayer);
                SelectPlayer();
                break;
            case "Player4":
                indexPlayer = (int)EnumPlayer.GREEN;
                PlayerPrefs.SetInt("isSelecedTrialPlayer", indexPlayer);
                SelectPlayer();
                break;

            case "Player5":
                indexPlayer = (int)EnumPlayer.YELLOW;
                PlayerPrefs.SetInt("isSelecedTrialPlayer", indexPlayer);
                SelectPlayer();
                break;
 
        }
    }


    /// <summary>
    /// Reactivates levelsMap when it is assigned and shows buttonMainMenu again, undoing the hide
    /// done in OnEnable.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        if (levelsMap != null)
        {
            levelsMap.SetActive(true);
        }
        buttonMainMenu.SetActive(true);
    }

    /// <summary>
    /// Deactivating the object here triggers OnDisable above before LevelsMap.SetLockMouse(false)
    /// runs.
    /// </summary>
    public override void OnBackKeyDown()
    {
        base.OnBackKeyDown();
        this.gameObject.SetActive(false);
        LevelsMap.SetLockMouse(false);
    }
}
