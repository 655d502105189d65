/*
 * A weapon that turns into a pooled effect either two seconds after Start or when an airborne
 * player touches it.
 */
using UnityEngine;

public class WeponMonkey : MonoBehaviour {
    public ObjectEffectPool effectPool;
    GameObject go;
    // Use this for initialization 
    void Start()
    {
        Invoke("EffectDie", 2);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (!PlayerController.Static.isGrounded)
                EffectDie();
        }
    }

    void EffectDie()
    {
        // Cancelling the pending timer keeps a hit from being followed by a second spawn two
        // seconds later.
        CancelInvoke();
        go = effectPool.objpool.GetEffectObj();
        if (go != null)
        {
            go.transform.position = gameObject.transform.position;
            go.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
