/*
 * Plays the boss sound at once, then again every ten seconds.
 */
using UnityEngine;


public class SoudBoss : MonoBehaviour {
    void Start()
    {
        InvokeRepeating("sound", 0, 10.0f);
    }
    void sound()
    {
        SoundController.Instance.playSoundFromName("BossBrid");
    }
}
