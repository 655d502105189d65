/*
 * Spawns one random enemy prefab at a time, waiting a random minTime to maxTime seconds before
 * each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour
{
    public bool isSpawning;

    public GameObject[] enemies;

    public float minTime = 5.0f;
    public float maxTime = 15.0f;

    IEnumerator SpawnObject(int index, float seconds)
    {
        yield return new WaitForSeconds(seconds);

        Instantiate(enemies[index]);

        isSpawning = false;
    }

    void Update()
    {
        if (!isSpawning)
        {
            // Setting the flag before the coroutine starts keeps later frames from stacking
            // spawns. The coroutine clears it after instantiating.
            isSpawning = true;

            int randomIndex = Random.Range(0, enemies.Length);
            StartCoroutine(SpawnObject(randomIndex, Random.Range(minTime, maxTime)));
        }
    }
}
