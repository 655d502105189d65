/*
 * Shows a hit reaction: when a player, skill or fly-skin collider enters, it plays a sound, then
 * shows a pooled Point animation at this position.
 */
using UnityEngine;

public class RabbitTrigger : MonoBehaviour
{
    public ObjPool CoinAttack;
    Transform myTransform;
    public bool noRabbit;

    void Awake()
    {
        myTransform = transform;
        CoinAttack.InitObj(null);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // && binds tighter than ||, so the health check applies only to the Player tag, and
        // SkillPlayer and SkinFly colliders always pass.
        if (other.CompareTag("Player")&&PlayerController.health >= 0||other.CompareTag("SkillPlayer")||other.CompareTag("SkinFly"))
        {
            if (noRabbit)
            {
                SoundController.Instance.playSoundFromName("Attack");
                GameObject go = CoinAttack.GetObjWithOtherPos(myTransform.position);
                go.SetActive(true);
                go.GetComponent<Animator>().Play("Point", -1, 0);
            }
            else
            {
                SoundController.Instance.playSoundFromName("Rabbit");
                GameObject go = CoinAttack.GetObjWithOtherPos(myTransform.position);
                go.SetActive(true);
                go.GetComponent<Animator>().Play("Point", -1, 0);
            }
        }
    }
}
