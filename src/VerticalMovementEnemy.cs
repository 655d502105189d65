/*
 * Places an enemy in a random lane at start and caches its renderer's material.
 */
using UnityEngine;

public class VerticalMovementEnemy : MonoBehaviour
{

    public Material myMaterial;
    public Texture[] runTextures;
    public float runAnimationTextureSpeed;
    private float runAnimationTextureCount;
    public float moveMentSpeed;
    // Use this for initialization
    void Start()
    {

        // Integer Random.Range excludes its maximum, so x becomes -1, 0 or 1.
        transform.position = new Vector3(Random.Range(-1, 2), transform.position.y, transform.position.z);
        myMaterial = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
