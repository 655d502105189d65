/*
 * A projectile that flies in a straight line toward target at speedAttack. It destroys itself
 * after two seconds, or when it touches a Destroy or Player collider.
 */
using UnityEngine;

public class TrungVo : MonoBehaviour
{

    public Vector3 target;
    public float speedAttack;
    Transform _transforn;
    Vector3 normlizeDir = Vector3.zero;
    private void Start()
    {
        _transforn = transform;
        // The direction is fixed here, so target must be set before Start, as NewSu does right
        // after Instantiate.
        normlizeDir = (target - _transforn.position).normalized;
        Destroy(gameObject, 2f);
    }

    private void Update()
    {
        _transforn.position += normlizeDir * speedAttack * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Destroy") || other.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
