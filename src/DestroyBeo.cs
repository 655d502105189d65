/*
 * Reusable projectile: enabling it plays a sound and schedules deactivation after 1.2 seconds, and
 * it also deactivates on touching a Destroy-tagged collider. Each deactivation resets it to a
 * fixed start position. Hits on enemies, homes, bosses and boss weapons are handled by tag.
 */
using UnityEngine;

public class DestroyBeo : MonoBehaviour
{
    private void OnEnable()
    {
        SoundController.Instance.playSoundFromName("SkinShu");
        // Cancelling first keeps a re-enable from stacking a second pending deactivation.
        CancelInvoke();
        Invoke("DestroyObject", 1.2f);
    }

    void DestroyObject()
    {
        gameObject.transform.position = new Vector3(0.18f, 1.14f, 0);
        CancelInvoke();
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Destroy"))
            DestroyObject();
        else if (other.CompareTag("Enemy") || other.CompareTag("Home"))
        {
            // SendMessage logs an error if the target has no EffectDie receiver; the target is
            // disabled afterwards, and the projectile keeps flying through it.
            other.gameObject.SendMessage("EffectDie");
            SoundController.Instance.playSoundFromName("Attack");
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("Boss") || other.CompareTag("Boss5"))
        {
            // Any Boss- or Boss5-tagged collider is expected to carry a BossController; an 8-point
            // hit uses up the projectile.
            other.GetComponent<BossController>().GetHurt(8f);
            DestroyObject();
        }
        else if (other.CompareTag("BossWeapon") )
        {
            Destroy(other.gameObject);
        }
        else if (other.CompareTag("Destroy"))
        {
            gameObject.transform.position = new Vector3(0.18f, 1.14f, 0);
            DestroyObject();
        }            
    }
}
