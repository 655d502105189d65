using UnityEngine;
using UnityEngine.UI;
public class ButtonEndless : MonoBehaviour
{
    public Sprite ImageButton;
    // Start is called before the first frame update
    void Start()
    {
        // Flag set by the Endless button; a missing key reads as 0.
        if(PlayerPrefs.GetInt("Endless") == 1)
        {
            GetComponent<Image>().sprite = ImageButton;
        }
    }

}
