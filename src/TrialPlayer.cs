/*
 * Spawns the trial character whose 1-based index is stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrialPlayer : MonoBehaviour {
    public GameObject[] player;

    private int index;

    void Awake()
    {
        Instantiate(player[(PlayerPrefs.GetInt("isSelecedTrialPlayer", 0)) - 1]);
    }
}
