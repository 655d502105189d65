/*
 * Reveals a list of coin objects one after another from a coroutine. Before each coin it waits
 * either a shared delay (one end of frame, or timeShow) or that coin's own timeShow.
 */
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoinShow
{
    public GameObject objCoin;
    public float timeShow;
}

public class ManagerBonusCoin : MonoBehaviour
{
    public List<CoinShow> listCoin;
    public bool sameTimeShow;
    public bool isEndFrame;
    public float timeShow;
    // Use this for initialization
    public void Start()
    {
        StopAllCoroutines();
        StartCoroutine(ShowCoin());
    }

    IEnumerator ShowCoin()
    {
        // Waits run one after another, so delays add up: with a shared timeShow of 0.2 and three
        // coins, the coins appear at 0.2, 0.4 and 0.6 seconds.
        for (int i = 0; i < listCoin.Count; i++)
        {
            if (sameTimeShow)
            {
                if (isEndFrame)
                {
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    yield return new WaitForSeconds(timeShow);
                }
            }
            else
                yield return new WaitForSeconds(listCoin[i].timeShow);
            listCoin[i].objCoin.SetActive(true);
        }
        StopAllCoroutines();
    }
}
