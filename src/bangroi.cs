/*
 * Retags this object as Enemy once the player touches it.
 */
using UnityEngine;

public class bangroi : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            gameObject.tag = "Enemy";
        }
    }
        
}
