/*
 * Grants the fly skin when a pickup tagged Fly is touched. Every frame it shows a spawned copy of
 * the skinFly prefab while the flag is set, and ProgressBar clears the flag when its timer ends.
 */
using UnityEngine;

public class SkinPlayer1 : MonoBehaviour
{
	public static SkinPlayer1 Static;
	public GameObject skinFly;
	public bool isFlyIndicator;
	GameObject fly;

	void Awake ()
	{
		Static = this;

	}

	void Start ()
	{
		skinFly = Instantiate(skinFly);
		skinFly.SetActive (false);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("Fly")) {
			isFlyIndicator =	true;
			other.gameObject.SetActive (false);
		}
	}

	void Update ()
	{
        Fly();
	}

	public void Fly ()
	{

		if (isFlyIndicator) {
            skinFly.gameObject.SetActive(true);
		} else 
                 skinFly.gameObject.SetActive(false);
	}
}
