/*
 * Provides a Vector3-to-Vector2 helper and a patrolling enemy. The enemy walks along ground in
 * enemyMask, turns around at ledges and walls, and plays a pooled death effect when the player
 * touches it while airborne.
 */
using UnityEngine;

public static class ExtensionMethods
{

    public static Vector2 toVector2(this Vector3 vec3)
    {
        return new Vector2(vec3.x, vec3.y);
    }

}

public class Rabbit : MonoBehaviour
{
    public float speed = 4f;
    public ObjectEffectPool effectPool;
    GameObject go;
    public LayerMask enemyMask;
    private Rigidbody2D myBody;
    private Transform myTrans;
    private float myWidth = 0.8f;
    private float myHeight = 0.8f;

    void Start()
    {
        myTrans = transform;
        myBody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // The probe point sits myWidth toward the facing side (-right) and myHeight up. A 1-unit
        // downward cast from it checks for ground ahead, and a 0.05 cast forward checks for a
        // wall.
        Vector2 lineCastPos = myTrans.position.toVector2() - myTrans.right.toVector2() * myWidth + Vector2.up * myHeight;
        bool isTouchingFront = Physics2D.Linecast(lineCastPos, lineCastPos + Vector2.down, enemyMask);
        bool isBlocked = Physics2D.Linecast(lineCastPos, lineCastPos - myTrans.right.toVector2() * 0.05f, enemyMask);
        if (!isTouchingFront || isBlocked)
        {
            Vector3 currRot = myTrans.eulerAngles;
            currRot.y += 180;
            myTrans.eulerAngles = currRot;
        }
        Vector2 myVel = myBody.velocity;
        // Moving along -right keeps the walking direction tied to the 180-degree flip above, so
        // each flip reverses the walk.
        myVel.x = -myTrans.right.x * speed;
        myBody.velocity = myVel;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !PlayerController.Static.isGrounded)
        {
            EffectDie();
        }
    }

    public void EffectDie()
    {
        go = effectPool.objpool.GetEffectObj();
        if (go != null)
        {
            go.transform.position = transform.position;
            go.SetActive(true);
        }
    }
}
