/*
 * Each frame, pulls every player within ten units toward this goal, and hides a player that
 * reaches its trigger.
 */
using UnityEngine;

public class completeLevel : MonoBehaviour {
    // Use this for initialization
    Vector2 smooth = Vector2.zero;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            if (Vector2.Distance(player.transform.position, transform.position) < 10)
            {
                // SmoothDamp eases over about 0.8/60 seconds at no more than 10 units per second.
                // smooth carries the velocity between frames and is shared by all players.
                player.transform.position = Vector2.SmoothDamp(player.transform.position, transform.position, ref smooth, 0.8f / 60.0f, 10.0f);
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
