/*
 * Controls an enemy bee that hovers where it was enabled, then after two seconds flies off toward
 * the bottom corner on the far side. Update steers it toward the current target at speedAttack
 * units per second. Contact with an airborne player or a player skill takes a coin object from
 * CoinAttack and a death effect from effectPool.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Bee : MonoBehaviour {

    
    public Vector2 testvector;
    string currentAnimation;
    public SkeletonAnimation skeletonAnimation;
    public Vector2 target;
    public ObjectEffectPool effectPool;
    GameObject go;
    Vector2 _Target;
    public float speedAttack;
    public ObjPool CoinAttack;
    Animator anim;
    Transform myTransform;
    void Awake()
    {
        anim = GetComponent<Animator>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        myTransform = transform;
        CoinAttack.InitObj(null);
    }
    void OnEnable()
    {
        // Setting the target to the current position makes Update hold the bee still until
        // BeeAttack runs; Awake has already cached myTransform.
        target = myTransform.position;
        Invoke("BeeAttack", 2f);
    }
	void Update()
    {
        myTransform.position = Vector2.MoveTowards(myTransform.position, target, speedAttack*Time.deltaTime);
    }
	void BeeAttack()
    {
        SetAnimation("fly", true);
        // Example: at x = 4 the target becomes (-6.6, -10), and at x = 1 it becomes (6.6, -10).
        if (myTransform.position.x > 3.5f)
           target = new Vector3(-6.6f, -10, 0);
        else
            target = new Vector3(6.6f, -10, 0);
    }
    void SetAnimation(string name, bool loop)
    {
        // Setting the same looping animation again would restart it, so a repeated name is
        // ignored.
        if (name == currentAnimation)
        {
            return;
        }
        skeletonAnimation.state.SetAnimation(0, name, loop);
        currentAnimation = name;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.CompareTag("Player") && !PlayerController.Static.isGrounded)
            || other.CompareTag("SkillPlayer") || other.CompareTag("SkinFly")
            )
        {
            SoundController.Instance.playSoundFromName("Ocsen");

            GameObject g= CoinAttack.GetObjWithOtherPos(myTransform.position);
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
}
