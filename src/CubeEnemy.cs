using UnityEngine;

/// <summary>
/// Scrolls its object with the world, as treeTranslate does.
/// </summary>
public class CubeEnemy : MonoBehaviour
{
    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (PlayerController.Static.endGame)
            return;

        myTransform.Translate(SpeedController.scrollingSpeed * Time.deltaTime * SpeedController.controller.GetGrowSpeed());
    }
}
