/*
 * Holds a tutorial object still for timeStop seconds, then scrolls it with the game speed. The
 * object is destroyed twelve seconds after Start, and that time includes the still period.
 */
using UnityEngine;

public class TutorialsFirstTime : MonoBehaviour {
    bool move;
    public float timeStop = 1;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        Invoke("StopTutorials", timeStop);
        move = false;
        Destroy(gameObject, 12);
    }
	
	// Update is called once per frame
	void Update () {
        if (!move)
            return;
        transform.Translate(SpeedController.scrollingSpeed * Time.deltaTime * SpeedController.controller.GetGrowSpeed());
    }

    void StopTutorials()
    {
        move = true;
    }
}
