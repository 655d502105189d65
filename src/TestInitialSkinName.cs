/*
 * Picks this object's Spine skin by map. Map1 through Map5 index nameSkin 0 through 4, so the
 * array needs an entry for every map used. If a Bee component is present, its speedAttack becomes
 * 12 on Map1 and 14 on the other four maps. Any other map value changes nothing.
 */
using UnityEngine;

public class TestInitialSkinName : MonoBehaviour
{

    public string[] nameSkin;

    void Start()
    {
        switch (Utility.maptype)
        {
            case MapType.Map1:
                // Needs a SkeletonAnimation on this object, and the skin name must exist in its
                // skeleton.
                this.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetSkin(nameSkin[0]);
                if (this.GetComponent<Bee>() != null)
                {
                    // Map1 is the only case that sets the slower value of 12.
                    this.GetComponent<Bee>().speedAttack = 12;
                }
                break;
            case MapType.Map2:
                this.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetSkin(nameSkin[1]);
                if (this.GetComponent<Bee>() != null)
                {
                    this.GetComponent<Bee>().speedAttack = 14;
                }
                break;
            case MapType.Map3:
                this.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetSkin(nameSkin[2]);
                    if(this.GetComponent<Bee>() != null)
                {
                    this.GetComponent<Bee>().speedAttack = 14;
                }
                break;
            case MapType.Map4:
                this.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetSkin(nameSkin[3]);
                if (this.GetComponent<Bee>() != null)
                {
                    this.GetComponent<Bee>().speedAttack = 14;
                }
                break;
            case MapType.Map5:
                this.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetSkin(nameSkin[4]);
                if (this.GetComponent<Bee>() != null)
                {
                    this.GetComponent<Bee>().speedAttack = 14;
                }
                break;

        }
    }
}
