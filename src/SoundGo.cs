using UnityEngine;

public class SoundGo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("EnableMusic", 1f);
    }

    public void EnableMusic()
    {

    }
}
