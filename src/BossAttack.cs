/*
 * Drives a boss that loops an idle or attack Spine animation, keeps a ground flag from a circle
 * overlap, and spawns a random su2 prefab at its own position after a random delay. Update
 * schedules only one SpawnObject coroutine at a time through isSpawning. The coroutine clears that
 * flag after spawning, so the next frame schedules another.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class BossAttack : MonoBehaviour {

    string currentAnimation;
    public SkeletonAnimation skeletonAnimation;
    Animator anim;
    Rigidbody2D rb;
    public GameObject[] su2;
    bool attack;
    int numberSu2;
    public bool isSpawning;
    public GameObject[] enemies;
    public float minTime = 5;
    public float maxTime = 15;
    public float radius;
    public float moveBoss;
    public bool isGrounded;
    /// <summary>
    /// Runs after the delay chosen in Update; resetting isSpawning last is what lets Update queue
    /// the next spawn.
    /// </summary>
    IEnumerator SpawnObject(int index, float seconds)
    {
        numberSu2++;
        yield return new WaitForSeconds(seconds);
        attack = false;
        Instantiate(su2[index], transform.position, Quaternion.identity);
        isSpawning = false;

    }
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        rb = GetComponent<Rigidbody2D>();

	}
    void OnDrawGizmosSelected()
    {

        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, radius);

    }
	// Update is called once per frame
	void Update () {


        // Uses the same radius that the selected-object gizmo draws, so the yellow sphere shows
        // the checked area.
        isGrounded = Physics2D.OverlapCircle(transform.position, radius,1 << LayerMask.NameToLayer("GroundCheck"));
        if (!attack) {
            SetAnimation("idle", true); 
        }
        else {
            SetAnimation("attack", true);
                
        }
            if (!isSpawning)
            {
                isSpawning = true;
                // The integer Range excludes its upper bound, so with three prefabs index is 0, 1
                // or 2, and su2 must not be empty. With the defaults the float delay falls between
                // 5 and 15 seconds.
                int index = Random.Range(0,su2.Length);
                StartCoroutine(SpawnObject(index, Random.Range(minTime, maxTime)));
            }
	
	}
    void SetAnimation(string name, bool loop)
    {
        // Returning early keeps track 0 from restarting the looping clip every frame.
        if (name == currentAnimation) return;
        skeletonAnimation.state.SetAnimation(0, name, loop);
        currentAnimation = name;
    }

}
