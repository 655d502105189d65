/*
 * A bird enemy that plays its attack animation 3 seconds after each enable. When an airborne
 * player touches it, it drops a pooled coin animation at its position and shows a death effect
 * from the shared effect pool.
 */
using UnityEngine;

public class Raven : MonoBehaviour
{

    public float animSpeed;
    public bool birdLeft;

    private Animator animator;

    public ObjPool CoinAttack;
    public ObjectEffectPool effectPool;
    GameObject go;

    Transform myTransform;
    void Awake()
    {
        animator = GetComponent<Animator>();
        // The coin pool gets no parent, so its copies sit at the scene root.
        CoinAttack.InitObj(null);


    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        animator = GetComponent<Animator>();
        Invoke("Attack", 3f);
    }

    void OnEnable()
    {
        transform.eulerAngles = Vector3.zero;
        animator = GetComponent<Animator>();
        // Cancelling first keeps a re-enabled bird from having two pending attacks.
        CancelInvoke();
        Invoke("Attack", 3f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (PlayerController.Static.isGrounded == false)
            {
                SoundController.Instance.playSoundFromName("Bird");
                GameObject go = CoinAttack.GetObjWithOtherPos(myTransform.position);
                go.SetActive(true);
                go.GetComponent<Animator>().Play("Point", -1, 0f);
                EffectDie();
            }
        }
    }

    public void EffectDie()
    {
        // GetEffectObj returns null when the pool has no effects, and the check below skips the
        // effect then.
        go = effectPool.objpool.GetEffectObj();
        if (go != null)
        {
            go.transform.position = transform.position;

            go.SetActive(true);
        }
    }

    private void Attack()
    {
        if (birdLeft)
        {
            animator.SetBool("Attack", true);
        }
        else
        {
            animator.SetBool("BirdRight", true);
        }
    }

}
