using UnityEngine;

public class testAni : MonoBehaviour {
    public  string name;
	// Use this for initialization
	void Start () {
        GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetSkin(name);
        Debug.Log(GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.Skin.name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
