using UnityEngine;

/// <summary>
/// A coin the magnet pulls: while moveToTarget is set it flies to targetPos.
/// </summary>
public class CoinParticle : MonoBehaviour
{
    public bool moveToTarget;
    public Transform targetPos;
    public float speed = 15f;

    void Update()
    {
        if (moveToTarget && targetPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos.position, speed * Time.deltaTime);
        }
    }

    void OnDisable()
    {
        // A collected coin goes back to its pool idle.
        moveToTarget = false;
        targetPos = null;
    }
}
