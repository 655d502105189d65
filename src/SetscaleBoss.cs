/*
 * Sets the object's local scale to the Inspector value once, at Start.
 */
using UnityEngine;

public class SetscaleBoss : MonoBehaviour {
	public Vector3 scale;
	void Start () {
		transform.localScale = scale;
	}
}
