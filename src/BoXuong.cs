/*
 * Scrolls the object by the shared scrolling speed times the growing speed factor until timeStop
 * seconds pass, then freezes it and sets its Attack animator flag; four seconds after Start it
 * deactivates itself in either case.
 */
using UnityEngine;

public class BoXuong : MonoBehaviour
{
	public float timeStop;
	private Transform myTransform;
	private bool stopMove;
	void Awake()
    {
		myTransform = transform;
	}
    private void Start()
    {
		Invoke("StopMoveObj", timeStop);
		Invoke("DestroyGameobject", 4);
	}

    private void DestroyGameobject()
    {
		gameObject.SetActive(false);
	}

    private void StopMoveObj()
    {
		Debug.Log("kichHoat");
		stopMove = true;
		GetComponentInChildren<Animator>().SetBool("Attack", true);
    }

    // Update is called once per frame
    void Update()
    {
		if (stopMove)
			return;
		myTransform.Translate(SpeedController.scrollingSpeed * Time.deltaTime * SpeedController.controller.GetGrowSpeed());
    }
}
