/*
 * Starts an endless ping-pong tween that moves this object two units along x and back.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {
	// Use this for initialization
	void Start () {
        iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", 0.1));
	}
}
