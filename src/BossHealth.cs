/*
 * Tracks boss health from collisions with Enemy-tagged objects, with a cooldown between hits, and
 * applies knockback, a hurt sound and a shrinking health bar. Once health is spent, the next
 * qualifying collision does not damage. It turns the colliders into triggers, moves the sprites to
 * the UI sorting layer and fires the Die trigger.
 */
using UnityEngine;

public class BossHealth : MonoBehaviour {

    public AudioClip[] ouchClips;            
	public float health = 100;	
	public float repeatDamagePeriod = 2f;		
	public float hurtForce = 10f;				
	public float damageAmount = 10f;			
	public SpriteRenderer healthBar;		
	
	
	private float lastHitTime;				
	private Vector3 healthScale;			
  	private Animator anim;
	
    public static BossHealth Static;
    void Awake(){
        Static = this;
        healthScale = healthBar.transform.localScale;
        anim = GetComponent<Animator>();
    }
	void OnCollisionEnter2D (Collision2D col)
	{
		if(col.gameObject.tag == "Enemy")
		{
			// With the defaults, ten hits at least 2 seconds apart take health from 100 to 0, and
			// the eleventh runs the death branch.
			if(Time.time > lastHitTime + repeatDamagePeriod) 
			{
				if(health > 0f)
				{
					TakeDamage (col.transform);
					
					lastHitTime = Time.time;
				}
				else
				{   
					Collider2D[] cols = GetComponents<Collider2D>();
					foreach(Collider2D c in cols)
					{
						c.isTrigger = true;
					}
					
					SpriteRenderer[] spr = GetComponentsInChildren<SpriteRenderer>();
					foreach(SpriteRenderer s in spr)
					{
						s.sortingLayerName = "UI";
					}
					
					anim.SetTrigger("Die");
				}
			}
		}
	}
	void TakeDamage (Transform enemy)
	{
   
		// Points away from the enemy and adds a fixed upward boost of 5 before hurtForce scales
		// it.
		Vector3 hurtVector = transform.position - enemy.position + Vector3.up * 5f;
		
		GetComponent<Rigidbody2D>().AddForce(hurtVector * hurtForce);
		
   
  		health -= damageAmount;
		
	   	UpdateHealthBar();
   
        // ouchClips needs at least one clip.
        int i = Random.Range(0, ouchClips.Length);
        AudioSource.PlayClipAtPoint(ouchClips[i], transform.position);
	}
	
	/// <summary>
	/// Unlike TakeDamage, this applies no knockback, sound or cooldown.
	/// </summary>
	public void TakeDamages (float value){
		health -= value;	
   		UpdateHealthBar();
	}
	
	public void UpdateHealthBar()
	{
		// Width is the starting scale times health/100, so at health 70 the bar is 70% of its
		// original width.
		healthBar.transform.localScale = new Vector3(healthScale.x * health * .01f, 1, 1);
	}
}
