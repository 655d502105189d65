/*
 * Reusable projectile: on enable it plays a sound and starts a 1.2-second lifetime, then it
 * deactivates and snaps back to a fixed start position. Enemies and homes it touches receive
 * EffectDie and are disabled. Bosses take 8 damage and consume it, and boss weapons are destroyed.
 */
using UnityEngine;

public class DesTroyArrow : MonoBehaviour
{
	private void OnEnable()
	{
		// Clears any timer left from an earlier activation, so re-enabling restarts the full
		// lifetime.
		CancelInvoke();
		Invoke("DestroyObject", 1.2f);
		SoundController.Instance.playSoundFromName("SkinShu");
	}

	void DestroyObject()
	{
		gameObject.transform.position = new Vector3(-0.12f,-2f,0);
		CancelInvoke();
		gameObject.SetActive(false);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Destroy"))
			DestroyObject();
		else if (other.CompareTag("Enemy") || other.CompareTag("Home"))
		{
			other.gameObject.SendMessage("EffectDie");
			SoundController.Instance.playSoundFromName("Attack");
			other.gameObject.SetActive(false);
		}
		else if (other.CompareTag("Boss") || other.CompareTag("Boss5"))
        {
			other.GetComponent<BossController>().GetHurt(8f);
			DestroyObject();
		}
		else if (other.CompareTag("BossWeapon"))
		{
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("Destroy"))
        {
			gameObject.transform.position = new Vector3(-0.12f,-2f,0);
			DestroyObject();
		}
	}
}
