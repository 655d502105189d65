/*
 * On a 2D trigger, sends EffectDie to an Enemy- or Home-tagged object, plays the Attack sound and
 * deactivates that object. For a Boss it calls GetHurt with 5 instead. Update calls Play on the
 * SkinFly clip every frame.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SkinFly : MonoBehaviour {

    public new Animation animation;

    void Start()
    {
        animation = GetComponent<Animation>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy") || other.CompareTag("Home"))
        {
           other.gameObject.SendMessage("EffectDie");
            SoundController.Instance.playSoundFromName("Attack");
           other.gameObject.SetActive(false);
        }
        else
            if (other.CompareTag("Boss"))
        {
            other.GetComponent<BossController>().GetHurt(5f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        animation.Play("SkinFly");
    }
}
