/*
 * Holds the ObjPool that InitObj linked this object to.
 */
using UnityEngine;

public class ObjectEffectPool : MonoBehaviour
{
    [HideInInspector]
    public ObjPool objpool;
}
