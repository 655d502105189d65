using UnityEngine;

public class SoundHomeScreen : MonoBehaviour
{
    public float timeShow;

    // Use this for initialization
    void Start()
    {
        Invoke("MusicHomeScreen", timeShow);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void MusicHomeScreen()
    {
        SoundController.Instance.playSoundFromName("HomeScreen");
    }
}
