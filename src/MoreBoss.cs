using UnityEngine;

/// <summary>
/// More boss.
/// </summary>
public class MoreBoss : MonoBehaviour {

    public GameObject Boss;
	// Use this for initialization
	void Start () {
        // Spawns Boss once, 30 seconds after Start; the string must match ShowBoss.
        Invoke("ShowBoss", 30);
	}

    /// <summary>
    /// Shows the boss.
    /// </summary>
    void ShowBoss()
    {
        Instantiate(Boss);
    }
	
}
