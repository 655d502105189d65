/*
 * Holds a speed value and a flag, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveBackGround : MonoBehaviour {
    public float speed;
    bool posi;
}
