/*
 * Shows the chosen character by setting this object's UI Image to an icon sprite and the player
 * object's SpriteRenderer to a character sprite. Both sprites are picked from the stored
 * isSelecedPlayer index. BuyPlayer calls UpdateIcon after it updates its buttons.
 */
using UnityEngine;

public class ChangeIcon : MonoBehaviour {
    public GameObject player;
    public Sprite[] icon;
     public Sprite[] ListPlayer;
    public static ChangeIcon Static;
    void Awake()
    {
        Static = this;
    }
	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// Needs a UI Image on this object, at least five icons and four ListPlayer sprites. Index 0
    /// shows icon[4] with ListPlayer[0], and indexes 1 and 4 both show icon[3] with ListPlayer[3].
    /// Any value outside 0 to 4 falls back to icon[0] and ListPlayer[0].
    /// </summary>
    public void UpdateIcon()
    {
        switch (PlayerPrefs.GetInt("isSelecedPlayer", 0))
        {
            case 0:
                GetComponent<UnityEngine.UI.Image>().sprite = icon[4];
                player.GetComponent<SpriteRenderer>().sprite = ListPlayer[0];
                break;
            case 1:
                GetComponent<UnityEngine.UI.Image>().sprite = icon[3];
                player.GetComponent<SpriteRenderer>().sprite = ListPlayer[3];
                break;
            case 2:
                GetComponent<UnityEngine.UI.Image>().sprite = icon[1];
                player.GetComponent<SpriteRenderer>().sprite = ListPlayer[1];
                break;
            case 3:
                GetComponent<UnityEngine.UI.Image>().sprite = icon[2];
                player.GetComponent<SpriteRenderer>().sprite = ListPlayer[2];
                break;
            case 4:
                GetComponent<UnityEngine.UI.Image>().sprite = icon[3];
                player.GetComponent<SpriteRenderer>().sprite = ListPlayer[3];
                break;
            default:
                GetComponent<UnityEngine.UI.Image>().sprite = icon[0];
                player.GetComponent<SpriteRenderer>().sprite = ListPlayer[0];
                break;


        }
    }
}
