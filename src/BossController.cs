/*
 * Drives a Spine-animated boss through public movement helpers and animation triggers, while the
 * Spine Complete event turns a finished track-1 attack into a shot or a one-second weapon
 * activation. Damage enters through GetHurt, which plays a hurt animation and forwards the damage
 * to BossHealth. On death the boss either spawns animDie and is destroyed at once or, for isBoss4,
 * plays die and is destroyed a second later; both paths end in CompleteGame. Track 0 holds looping
 * movement, track 1 attacks and track 2 hurt or die, so these can overlap.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public class BossController : MonoBehaviour
{
    string currentAnimation;
    Vector3 rootPos;
    Vector3 localScaleLeft = new Vector3(-1, 1, 1);
    Vector3 localScaleRight = new Vector3(1, 1, 1);
    Vector3 localRotateLeft = new Vector3(0, 0, -90);
    Vector3 localRotateRight = new Vector3(0, 0, 90);

    public SkeletonAnimation skeletonAnimation;
    BossHealth bossHealth;
    public BossType bossType;

    public GameObject objShoot;
    public bool checkGround;
    public Transform posCheckGround;
    public GameObject animDie;

    public bool isBoss1;
    public bool isBoss2;
    public bool isBoss3;
    public bool isBoss4;
    public bool isGun;
    public float timeEnemy;

    public Transform posGun;
    public float speed = 2f;

    Transform myTransform;

    bool isGrounded;
    float timeSpeed;

    bool isDie;
    Rigidbody2D rb;

    private void Awake()
    {
        // ObstacleController._static must already be assigned when this Awake runs, or this line
        // throws.
        ObstacleController._static.timeEnemy = timeEnemy;
    }

    void Start()
    {
        isDie = false;
        // For isBoss4, objShoot is a scene object that is toggled on and off, because Shoot never
        // instantiates it for that boss.
        if (isBoss4)
        {
            objShoot.SetActive(false);
        }
        // rootPos starts at the spawn point; BossMove uses it as the base for vertical offsets.
        rootPos = transform.position;
        myTransform = transform;
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        bossHealth = GetComponent<BossHealth>();
        rb = GetComponent<Rigidbody2D>();
        // Spine raises Complete each time an animation on any track finishes, including every loop
        // of a looping one.
        skeletonAnimation.state.Complete += CompleteAnimation;
    }

    public void CompleteAnimation(Spine.AnimationState state, int track, int loopCount)
    {
        // Only track 1, where AttackPlayer places attacks, triggers a response; Boss4 ignores
        // completions.
        switch (bossType)
        {
           case BossType.Boss1:
                if (track == 1)
                    Shoot();
                break;
            case BossType.BossDaiBang:
                if (track == 1)
                    StartCoroutine(AttackBoss4());
                break;
            case BossType.Boss2:
                if (track == 1)
                    Shoot();
                break;
            case BossType.BossGauTruc:
                if (track == 1)
                    Shoot();
                break;
            case BossType.Boss4:
                break;
        }

    }

    public Vector3 GetRootPos()
    {
        return rootPos;
    }

    public bool BossMoveTo(Vector3 pos)
    {
        // Covers 1% of the remaining distance per call, so the boss slows as it nears the target;
        // e.g. from 10 units away one call leaves 9.9. Arrival is reported once X and Y are each
        // within 0.5, and Z is not checked.
        myTransform.position = Vector3.LerpUnclamped(myTransform.position, pos, 0.01f);
        if (Mathf.Abs(myTransform.position.x - pos.x) <= 0.5f && Mathf.Abs(myTransform.position.y - pos.y) <= 0.5f)
            return true;
        return false;
    }

    public void SetRootPos(Vector3 pos)
    {
        rootPos = pos;
    }

    public void BossMove(Vector3 pos, bool moveY)
    {
        myTransform.position = Vector3.Lerp(myTransform.position, pos, 0.01f);
        if (!moveY)
            myTransform.position = Vector3.Lerp(myTransform.position, new Vector3(myTransform.position.x, rootPos.y + pos.y, myTransform.position.z), 0.1f);
    }

    public void BossMoveAnim(Vector3 pos, Vector3 posCenter)
    {
        if(checkGround)
        {
            // The bit shift turns the layer index into a mask, so grounded means a 0.2-radius
            // circle at posCheckGround touches the GroundCheck layer.
            isGrounded = Physics2D.OverlapCircle(posCheckGround.position, 0.2f, 1 << LayerMask.NameToLayer("GroundCheck"));
            if (isGrounded) // Grounded
            {
                // On the ground the boss faces posCenter, where an X scale of -1 mirrors it to the
                // left; if posCenter.x equals its X, the facing stays as it was.
                if (pos.y > myTransform.position.y)
                {
                    if (posCenter.x > myTransform.position.x)
                        myTransform.localScale = localScaleRight;
                    else if (posCenter.x < myTransform.position.x)
                        myTransform.localScale = localScaleLeft;
                }
                else if (posCenter.x > myTransform.position.x)
                {
                    myTransform.localScale = localScaleRight;
                }
                else if (posCenter.x < myTransform.position.x)
                {
                    myTransform.localScale = localScaleLeft;
                }

                // Movement steps 0.1 units per call on the ground and 0.5 in the air.
                timeSpeed = 0.1f;
            }
            else // Bay
            {
                // In flight the body turns 90 degrees toward the target's side, and the mirroring
                // is inverted while rising compared with level or falling flight.
                timeSpeed = 0.5f;
                if (myTransform.position.x > pos.x)
                    myTransform.localEulerAngles = localRotateLeft;
                else if (myTransform.position.x < pos.x)
                    myTransform.localEulerAngles = localRotateRight;
                if (pos.y > myTransform.position.y)
                {
                    if (pos.x > myTransform.position.x)
                        myTransform.localScale = localScaleLeft;
                    
                    else if (pos.x < myTransform.position.x)
                        myTransform.localScale = localScaleRight;
                }
                else if (pos.x > myTransform.position.x)
                {
                    myTransform.localScale = localScaleRight;
                }
                else if (pos.x < myTransform.position.x)
                {
                    myTransform.localScale = localScaleLeft;
                }
            }
        }
        
        // MoveTowards never overshoots the target. With checkGround false, timeSpeed is never
        // assigned and stays 0, so the position does not change.
        myTransform.position = Vector3.MoveTowards(myTransform.position, pos, timeSpeed);
    }

    void Shoot()
    {
        // No shot while the boss is below y = 0, for isBoss4, or once PlayerController.health is
        // negative; health of exactly 0 still allows a shot.
        if (myTransform.position.y < 0)
            return;
        if (isBoss4)
            return;
        if (PlayerController.health < 0)
            return;
        if (!isGun)
            Instantiate(objShoot, transform.position, Quaternion.identity);
        else
            Instantiate(objShoot, posGun.position, Quaternion.identity);
    }

    IEnumerator AttackBoss4()
    {        
        // Shows the weapon object for one second, then hides it again.
        objShoot.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        objShoot.gameObject.SetActive(false);
    }

    public void AttackPlayer()
    {
        // Attacks are non-looping on track 1, so each one reaches CompleteAnimation once; Boss4
        // plays jump instead.
        if (bossType != BossType.Boss4)
            SetAnimation(1, "attack", false, 0);
        else
            SetAnimation(1, "jump", false, 0);
    }

    public void NormalRun()
    {
        // Looping locomotion animations share track 0 and replace one another without touching the
        // attack or hurt tracks.
        SetAnimation(0, "run", true, 0);
    }

    public void JumpAnim()
    {
        SetAnimation(0, "jump", true, 0);
    }

    public void NormalIdle()
    {
        SetAnimation(0, "idle", true, 0);
    }

    public void GetHurt(float damage)
    {
        // Once dead, further hits are ignored, so the death path runs only once.
        if (isDie)
            return;
        if (bossType != BossType.Boss4)
        {
            SetAnimation(2, "get_hurt", false, 0);
            SoundController.Instance.playSoundFromName("HurtBoss");
        }
        else
        {
            SetAnimation(2, "run_get_hurt", false, 0);
            SoundController.Instance.playSoundFromName("HurtBoss");
        }

        bossHealth.TakeDamages(damage);
        
        if (bossHealth.health <= 0 && !isDie)
        {
            // The flag is set first, so hits that arrive during Boss4's one-second death delay do
            // nothing.
            isDie = true;
            if(isBoss4)
            {
                SetAnimation(2, "die", false, 0);
                StartCoroutine(Boss4Die());
            } else
            {
                // Destroy takes effect at the end of the frame, so CompleteGame still runs after
                // it.
                Instantiate(animDie, myTransform.position, Quaternion.identity);
                Destroy(gameObject);
                ObstacleController._static.CompleteGame();
            }
        }
    }

    IEnumerator Boss4Die()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
        ObstacleController._static.CompleteGame();
    }

    void SetAnimation(int track, string name, bool loop, float time)
    {
        // Bones are reset to the setup pose before each switch so the previous animation leaves no
        // pose behind; currentAnimation records only the last name set.
        skeletonAnimation.skeleton.SetBonesToSetupPose();
        skeletonAnimation.state.SetAnimation(track, name, loop);
        currentAnimation = name;
    }
}
