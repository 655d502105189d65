/*
 * Scrolls the background by shifting a material's main texture offset, only while test is set, and
 * stops once the game ends or the level is complete.
 */
using UnityEngine;

public class ScrollBackground : MonoBehaviour
{
    public float speed = 1f;
    public Transform[] slideBounder;
    public MeshRenderer meshRender;
    public Material material;
    public float topYPos,bottomYPos, sizeYBlock;
    public bool test;

    Vector3 startPos;
    int lenghtBounder;
    int preIndex,indexTopBounder,indexBottomBounder;
   
    // Use this for initialization
    void Start()
    {

        if (test)
        {
            // sharedMaterial is the material asset shared by every renderer that uses it, so the
            // offset change shows on all of them.
            material = meshRender.sharedMaterial;
            material.SetTextureOffset("_MainTex",Vector2.zero);
        }
                
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.Static.endGame || ObstacleController._static.completeGame)
            return;
        if (test)
        {
            // scrollingSpeed.y is negative while moving, so subtracting it raises the offset: dt
            // 0.02, y -5, speed 1 and grow 1 add 0.00525.
            startPos.y -= Time.deltaTime * SpeedController.scrollingSpeed.y*speed*SpeedController.controller.GetGrowSpeed()*0.0525f;
            material.SetTextureOffset("_MainTex", new Vector2(0, startPos.y));
        }
    }
}
