using UnityEngine;

public class MenuPlayer : MonoBehaviour
{
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
