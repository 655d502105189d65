/*
 * Grants the Tom skill when a pickup tagged SkillConTom is touched. After that, each mouse press
 * while PlayerController reports grounded activates one pooled object from SkillTom, whose pool is
 * parented under the GameController object. ProgressBar's timer clears the flag.
 */
using UnityEngine;

public class SkinTom : MonoBehaviour
{
	public static SkinTom Static;
	public bool isSkinTomIndicator;
	GameObject PooGameCotroller;
	public ObjPool SkillTom;
	GameObject LeftobjIns;

	private Transform player;
	void Awake ()
	{
		Static = this;
		isSkinTomIndicator = false;
	}

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		PooGameCotroller = GameObject.Find ("GameController");
		SkillTom.InitObj (PooGameCotroller.transform);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("SkillConTom")) {
			isSkinTomIndicator = true;
			other.gameObject.SetActive (false);

		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0) && PlayerController.Static.isGrounded && isSkinTomIndicator) {
			LeftobjIns = SkillTom.GetObjWithPos ();
			LeftobjIns.SetActive (true);

		}
	}
}
