// Stand-in for Google Analytics for Unity (GoogleAnalyticsV3): screen views go to the log.
using UnityEngine;

/// <summary>The analytics tracker; the last one woken is the instance.</summary>
public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    /// <summary>The screen logged last, or null.</summary>
    [field: System.NonSerialized]
    public string LastScreen { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>Records a view of the named screen.</summary>
    public void LogScreen(string title)
    {
        LastScreen = title;
        Debug.Log("Google Analytics: screen " + title);
    }
}
