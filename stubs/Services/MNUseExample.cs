// Stand-in for the native popups plugin's MNUseExample: the rate-the-app dialog, logged instead of
// shown.
using UnityEngine;

/// <summary>Native dialogs; the last one woken is Static.</summary>
public class MNUseExample : MonoBehaviour
{
    public static MNUseExample Static;

    /// <summary>How many times the rating dialog has been shown.</summary>
    [field: System.NonSerialized]
    public int RateDialogCount { get; private set; }

    private void Awake()
    {
        Static = this;
    }

    /// <summary>Shows the dialog asking the player to rate the app.</summary>
    public void RateApp()
    {
        RateDialogCount++;
        Debug.Log("Rating dialog shown.");
    }
}
