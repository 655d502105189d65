/*
 * Moves toward the target captured at Start at speed units per second and stops on it; later
 * changes to target are ignored.
 */
using UnityEngine;

public class RightWeapon : MonoBehaviour
{
    public Vector3 target;
    private Vector3 myTarget;
    public int speed = 30;

    void Start()
    {
        AttackPlayer();
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, myTarget, speed * Time.deltaTime);
    }

    void AttackPlayer()
    {
        myTarget = target;
    }
}
