using UnityEngine;

public class StoreMenu : MonoBehaviour
{
    public int buyCoin;

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("MagnetPower", PlayerPrefs.GetInt("MagnetPower", 0) + 1);
        buyCoin = PlayerPrefs.GetInt("MagnetPower", 0);
        Debug.Log(buyCoin);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
