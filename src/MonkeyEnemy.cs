/*
 * Scrolls an enemy with the shared game speed and reacts to triggers. A collider tagged Attack
 * makes it play an attack animation and fire one pooled weapon. A SkillPlayer collider spawns a
 * pooled death effect and plays a sound. The attack flag limits it to one shot per activation,
 * because OnEnable clears the flag each time the object is reused.
 */
using UnityEngine;
using Spine.Unity;

public class MonkeyEnemy : MonoBehaviour
{

    public static MonkeyEnemy monkeyEnemy;
    public bool enableWeapon;
    public ObjPool weaponEnemy;
    public float timeweaponEnemy;
    public Transform spawnWeapon;
    public SkeletonAnimation skeletonAnimation;
    private string currentAnimation;
    bool attack;
    private Transform _thisTransform;
    public ObjectEffectPool effectPool;
    GameObject go;
    void Awake()
    {
        weaponEnemy.InitObj(null);
    }
    // Use this for initialization
    void Start()
    {
        _thisTransform = transform;
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    void OnEnable()
    {
        attack = false;
    }


    private void SpawnWeaponEnemy()
    {
        if (attack)
        {
            return;
        }

        attack = true;
        SetAnimation("attack", false);
        AddAnimation("dungim", true, 1f);
        // Objects right of x = 2 aim the weapon with a look direction of +60 on z, and all others
        // with -60.
        if (transform.position.x > 2)
        {
            weaponEnemy.GetObjWithOtherPosRotate(spawnWeapon.position, Quaternion.LookRotation(new Vector3(_thisTransform.position.x, _thisTransform.position.y, 60f))).SetActive(true);
        }
        else
            weaponEnemy.GetObjWithOtherPosRotate(spawnWeapon.position, Quaternion.LookRotation(new Vector3(_thisTransform.position.x, _thisTransform.position.y, -60f))).SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(SpeedController.scrollingSpeed * Time.deltaTime * SpeedController.controller.GetGrowSpeed());
    }

    /// <summary>
    /// Skips the call when the requested name matches the last one set or queued, so repeated
    /// requests don't restart the animation.
    /// </summary>
    void SetAnimation(string name, bool loop)
    {
        if (name == currentAnimation)
        {
            return;
        }

        skeletonAnimation.state.SetAnimation(0, name, loop);
        currentAnimation = name;
    }

    void AddAnimation(string name, bool loop, float delay)
    {
        if (name == currentAnimation)
        {
            return;
        }

        // Queues the clip on track 0 after the current entry with the given delay, and records it
        // as current even before it starts playing.
        skeletonAnimation.state.AddAnimation(0, name, loop, delay);
        currentAnimation = name;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SkillPlayer"))
        {
            EffectDie();
            SoundController.Instance.playSoundFromName("Monkey");
        }
        if (other.CompareTag("Attack"))
        {
            SpawnWeaponEnemy();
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
