/*
 * Controls an enemy bird that, three seconds after it appears, sets an Animator bool chosen by
 * birdLeft and leaves the attack motion to the animator. Touching an airborne player plays a
 * sound, takes a coin object from CoinAttack at the bird's position and spawns a death effect from
 * effectPool.
 */
using UnityEngine;

public class Bird : MonoBehaviour {

    public float animSpeed;
    public bool birdLeft;

    Animator animator;
    public ObjPool CoinAttack;
    public ObjectEffectPool effectPool;
    GameObject go;
    Transform myTransform;

    void Awake()
    {
        animator = GetComponent<Animator>();
        CoinAttack.InitObj(null);
    }


	// Use this for initialization
	void Start () {
        myTransform = transform;
		animator = GetComponent<Animator>();
		Invoke("Attack", 3f);
	}
    void OnEnable()
    {
        transform.eulerAngles = Vector3.zero;
        animator = GetComponent<Animator>();
        // Clears any pending Attack, so re-enabling the bird restarts the three-second delay
        // instead of adding another call.
        CancelInvoke();
        Invoke("Attack", 3f);
    }
	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !PlayerController.Static.isGrounded)
        {
            SoundController.Instance.playSoundFromName("Bird");

            GameObject g = CoinAttack.GetObjWithOtherPos(myTransform.position);
            g.SetActive(true);
            g.GetComponent<Animator>().Play("Point", -1, 0f);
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
    void Attack()
    {
        if(birdLeft)
            animator.SetBool("Attack", true);   
        else animator.SetBool("BirdRight", true);
    }
}
