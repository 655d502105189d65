/*
 * When enabled, spawns three projectile copies at its own position and points each copy's TrungVo
 * at its own target.
 */
using UnityEngine;
using Spine.Unity;

public class NewSu : MonoBehaviour {

    private string currentAnimation;
    public float timeAttack;
    public float speedAttack;
    public Vector3 target;
    public GameObject manhVo;
    private Transform vectorManhVo;
    Transform _transforn;
    Vector3[] dir = new Vector3[3];

    void OnEnable()
    {
        Attack();
    }

    void Awake()
    {
        _transforn = transform;
    }

    void Attack()
    {
        // With a = 2 and b = 3 from position (0, 0), the side shots aim at (-2, -3) and (2, -3),
        // while the middle one aims at target.
        float a = Random.Range(1f, 5f);
        float b = Random.Range(1f, 5f);
        dir[0] = new Vector3(-a + _transforn.position.x, -b + _transforn.position.y);
        dir[2] = new Vector3(a + _transforn.position.x, -b + _transforn.position.y);
        dir[1] = target;
        for (int j =0;j<3;j++)
        {
            GameObject p = Instantiate(manhVo, transform.position, Quaternion.identity);
            p.GetComponent<TrungVo>().target = dir[j];
        }
    }
}
