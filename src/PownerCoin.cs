/*
 * When the player touches it, takes a pooled object at this position, activates it and restarts
 * its Point animation from the beginning, on any layer.
 */
using UnityEngine;

public class PownerCoin : MonoBehaviour
{
    public ObjPool CoinAttack;
    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
        CoinAttack.InitObj(null);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GameObject go = CoinAttack.GetObjWithOtherPos(myTransform.position);
            go.SetActive(true);
            go.GetComponent<Animator>().Play("Point", -1, 0);
        }
    }
}
