/*
 * Moves the object each frame at speed units per second, along its local X axis when xArrow is set
 * and along its local Y axis otherwise.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public float speed;
	public bool xArrow;
	public bool yArrow;

	void Update()
	{
		if(xArrow)
			transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
		else
			transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
	}
}
