/*
 * Copies the configured sorting layer name and order onto the attached particle system's renderer
 * at start.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour
{
    public int sortingOrder;
    public string sortingLayerName;

    private void Start()
    {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;

    }
}
