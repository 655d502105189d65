/*
 * Scrolls a scenery object at the shared game speed until the game ends. It reactivates its listed
 * children each time it is enabled.
 */
using UnityEngine;

public class treeTranslate : MonoBehaviour {
    public bool haveChild;
    public GameObject[] objChild;
    Transform myTransform;
    void Awake()
    {
        myTransform = transform;
    }

	// Use this for initialization
	void Start () {
	    	
	}

    void OnEnable()
    {
        if (haveChild) 
        {
            foreach (var child in objChild)
            {
                child.SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (PlayerController.Static.endGame)
            return;

        // Translate works in local space by default.
        myTransform.Translate(SpeedController.scrollingSpeed * Time.deltaTime * SpeedController.controller.GetGrowSpeed());
    }
}
