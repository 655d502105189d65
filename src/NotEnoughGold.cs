/*
 * Yes/No popup that gates a coin-buying panel. Start hides buyCoin. ClickButton with "Yes" shows
 * it and "No" does not. Both play the click sound and deactivate this popup.
 */
using UnityEngine;

/// <summary>
/// Not enough gold.
/// </summary>
public class NotEnoughGold : MonoBehaviour {

    public GameObject buyCoin;

	void Start () {
        buyCoin.SetActive(false);
	}
    /// <summary>
    /// Clicks the button.
    /// </summary>
    /// <param name="button">Button.</param>
	public void ClickButton(string button)
    {
        // Any string other than "Yes" or "No" matches no case and changes nothing, not even the
        // sound.
        switch (button) 
        {
            case "Yes":
                  SoundController.Instance.playSoundFromName("Click");
                  buyCoin.SetActive(true);
                  this.gameObject.SetActive(false);
                break;
            case "No":
                SoundController.Instance.playSoundFromName("Click");
                this.gameObject.SetActive(false);						
                break;
        }
    }
}
