/*
 * A test player that switches sides on click and resolves pickups and fights by trigger. A press
 * counts only while grounded. It plays the opposite legacy animation clip and the jump sound, and
 * it mirrors the body through localScale. Coins add to a static counter. An enemy dies if touched
 * in the air, but kills the player if touched on the ground.
 */
using UnityEngine;

public class testPlayer : MonoBehaviour
{
    string currentAnimation;
    public Animation myAnimation;
    public bool isLeft;
    public bool isGrounded;
    public float radius;
    public static int coinInGame;

    public ParticleSystem reviveParticle;

    public static int health = 0;

    void Start()
    {
        myAnimation = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        isGrounded = Physics2D.OverlapCircle(transform.position, radius, 1 << LayerMask.NameToLayer("GroundCheck"));

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!isGrounded)
                return;

            if (!isLeft)
            {
                myAnimation.Play("LeftToRight");
                SoundController.Instance.playSoundFromName("Jump");
                isLeft = true;
                // x stays -1 on both sides and only the sign of y changes, so the left side turns
                // the body upside down.
                transform.localScale = new Vector3(-1, -1, 1);
            }
            else
            {

                myAnimation.Play("RightToLeft");
                SoundController.Instance.playSoundFromName("Jump");
                isLeft = false;
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Coin")
        {
            SoundController.Instance.playSoundFromName("Coin");
            // coinInGame is static, so it outlives this object and is shared by every instance.
            coinInGame++;
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "Enemy")
        {
            if (!isGrounded)
            {
                SoundController.Instance.playSoundFromName("Attack");
                Destroy(other.gameObject);
            }
            else
            {
                SoundController.Instance.playSoundFromName("Hurt");
                Destroy(gameObject);
            }
        }
    }

}
