/*
 * Activates one randomly chosen weather object; the array needs at least one entry.
 */
using UnityEngine;

public class RandomWeather : MonoBehaviour
{
    public GameObject[] particleWeather;

    void Start()
    {
        particleWeather[Random.Range(0, particleWeather.Length)].SetActive(true);
    }
}
