using UnityEngine;

public class MenuPlayer : MonoBehaviour
{
    public MenuPlayer()
    {
    }

    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
