/*
 * Declares only fields (a float, an array of arrow objects and a private player reference) and has
 * no behavior.
 */
using UnityEngine;

public class ArrowConBeo : MonoBehaviour
{
    public float second;
    public GameObject[] arrows;
    private GameObject player;
}
