/*
 * Homes in on the Player-tagged object found in Start, optionally spinning, and destroys itself on
 * touching a Destroy- or Player-tagged collider.
 */
using UnityEngine;

public class Su1 : MonoBehaviour
{
    string currentAnimation;
    public Transform player;
    //tốc độ tấn công;
    public float speedAttack;
    public float rotateSpeed;
    public bool isRotate;
    private Vector3 normlizeDir;
    private Transform _transforn;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        normlizeDir = (player.transform.position - this.transform.position).normalized;
        _transforn = this.transform;
    }
    // Update is called once per frame
    void Update()
    {
        // Re-reads the player's position every frame so the object follows it. MoveTowards never
        // passes the target, moving at most speedAttack units per second.
        _transforn.position = Vector2.MoveTowards(_transforn.position, player.position, speedAttack * Time.deltaTime);
        if (isRotate)
        {
            _transforn.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Destroy") || other.CompareTag("Player"))
        {
            Destroy(this.gameObject);
        }
    }
}
