/*
 * Grants the Beo skill when a pickup tagged SkillConBeo is touched. After that, each mouse press
 * while grounded activates a pooled left or right skill object. The flag stays set until
 * ProgressBar's timer clears it.
 */
using UnityEngine;

public class SkillConBeo : MonoBehaviour
{
	public static SkillConBeo Static;
	public bool isBeoIndicator;
	GameObject PooGameCotroller;
	public ObjPool LeftSkillConBeo;
	GameObject LeftobjIns;

	public ObjPool RightSkillConBeo;
	GameObject RightTobjIns;

	private Transform player;
	void Awake ()
	{
		Static = this;
		isBeoIndicator = false;
	}

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		PooGameCotroller = GameObject.Find ("GameController");
		LeftSkillConBeo.InitObj (PooGameCotroller.transform);
		RightSkillConBeo.InitObj (PooGameCotroller.transform);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("SkillConBeo")) {
			isBeoIndicator = true;
			other.gameObject.SetActive (false);

		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0) && PlayerController.Static.isGrounded) {
			// The left test wins for any x above -3.8, so the right object only spawns at x of
			// -3.8 or less: for example, x = 0 gives left and x = -4 gives right.
			if (player.position.x > -3.8f && isBeoIndicator) {
				LeftobjIns = LeftSkillConBeo.GetObjWithPos ();
				LeftobjIns.SetActive (true);
			} else if (player.position.x < 3.8f && isBeoIndicator) {
				RightTobjIns = RightSkillConBeo.GetObjWithPos ();
				RightTobjIns.SetActive (true);
			}
		}
	}
}
