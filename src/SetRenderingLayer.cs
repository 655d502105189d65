/*
 * Applies sortingLayer and sortingOrder to the Renderer at Start, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderingLayer : MonoBehaviour {
	
	public string sortingLayer;
	public int sortingOrder;
	
	void Start () {
		GetComponent<Renderer> ().sortingLayerName = sortingLayer;
		GetComponent<Renderer> ().sortingOrder = sortingOrder;
	}
}
