/*
 * Drives a test character that switches sides on click. Each mouse press while touching ground
 * sets an Animator flag for the opposite direction and plays a jump sound. isLeft records which
 * side the next press moves toward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;


public class TryPlayer : MonoBehaviour {

    public bool isGrounded;
    public float radius = 0.3f;
    string currentAnimation;
    bool isLeft;
    SkeletonAnimation skeletonAnimation;

	void Update () {
        // The character counts as grounded when a circle of the given radius around its pivot
        // overlaps a collider on the GroundCheck layer. The shift turns the layer index into a
        // layer mask.
        isGrounded = Physics2D.OverlapCircle(transform.position, radius, 1 << LayerMask.NameToLayer("GroundCheck"));

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!isGrounded)
                return;

            if (!isLeft)
            {
                GetComponent<Animator>().SetBool("LeftToRight", true);
                SoundController.Instance.playSoundFromName("Jump");
                isLeft = true;          
            }
            else
            {
                GetComponent<Animator>().SetBool("RightToLeft", true);
                SoundController.Instance.playSoundFromName("Jump");
                isLeft = false;
            }
        }
    }

    void SetAnimation(string name, bool loop)
    {
        if (name == currentAnimation)
            return;

        skeletonAnimation.skeleton.SetBonesToSetupPose();
        skeletonAnimation.state.SetAnimation(0, name, loop);
        currentAnimation = name;

    }
}
