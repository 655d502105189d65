/*
 * Reacts to trigger contacts. A touch by the player, a player skill or a flying skin shows a
 * pooled point animation at this position. An airborne player also plays a sound and spawns a
 * pooled death effect here. The checks read static state shared on PlayerController.
 */
using UnityEngine;

public class OcSen : MonoBehaviour {
    public ObjectEffectPool effectPool;
    GameObject go;
    public ObjPool CoinAttack;
    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
        CoinAttack.InitObj(null);
    }
	// Use this for initialization
	void Start () {

	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // && binds tighter than ||, so the health test applies only to the Player tag, and skill
        // or skin hits pass on their tag alone.
        if (other.CompareTag("Player") && PlayerController.health >= 0 || other.CompareTag("SkillPlayer")|| other.CompareTag("SkinFly"))
        {
            GameObject obj = CoinAttack.GetObjWithOtherPos(myTransform.position);
            obj.SetActive(true);

            obj.GetComponent<Animator>().Play("Point", -1, 0.0f);
        }

        if (other.CompareTag("Player") && !PlayerController.Static.isGrounded)
        {
            SoundController.Instance.playSoundFromName("Ocsen");
            EffectDie();
        }
           
        if (other.CompareTag("SkillPlayer"))
        {
            SoundController.Instance.playSoundFromName("Ocsen");
        }
    }


    public void EffectDie()
    {
        go = effectPool.objpool.GetEffectObj();
        if (go != null)
        {
            go.transform.position = gameObject.transform.position;
            go.SetActive(true);
        }
    }
}
