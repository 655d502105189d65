using UnityEngine;

/// <summary>
/// The ice of the ice skill; the hero breaks it on contact.
/// </summary>
public class IceSkillRender : MonoBehaviour
{
    public void DestroyObj()
    {
        gameObject.SetActive(false);
    }
}
