/*
 * Moves a boss over the PathAIMove waypoint graph with the same logic as BossAI2: arrival within
 * errNum on both axes, a pause of timeNextMove, then a random hop to a listed neighbour.
 * AttackPlayer fires every timeNextAttack seconds once the two-second delay set in Start has
 * passed. The chosen waypoint and posCenter go to BossMoveAnim every physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossAI3 : MonoBehaviour
{
    public BossController controller;
    public List<PathAIMove> pathMove;
    public int pathIndex;
    public float errNum = 0.1f;
    public float timeNextAttack = 2f;
    public float timeNextMove = 2;
    public Transform posCenter;
    Transform playerTranform;
    Transform myTranform;
    PathAIMove currPathMove;

  
    float time;
    int valRan;
    float timeMove;
    bool isChange;
    float timeAttack;
    float timeSys;
    bool isAttack;
    bool canAttack;

    // Use this for initialization
    void Start()
    {
        myTranform = transform;
        // pathIndex from the Inspector picks the starting waypoint; after the first hop it is
        // overwritten with an index into canNextMove.
        currPathMove = pathMove[pathIndex];
        isChange = false;
        CancelInvoke();
        Invoke("Attack", 2f);
    }
    void Attack()
    {
        canAttack = true;
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        if (!playerTranform)
        {
            playerTranform = GameObject.FindGameObjectWithTag("Player").transform;

        }
        timeSys = Time.time;
        if (Mathf.Abs(currPathMove.posMove.position.x - myTranform.position.x) <= errNum)
        {
            if (Mathf.Abs(currPathMove.posMove.position.y - myTranform.position.y) <= errNum)
            {
                if (!isChange)
                {
                    isChange = true;
                    timeMove = Time.time;
                }
            }
        }
        if (currPathMove.canAttack)
        {
            if (isAttack)
            {
                isAttack = false;
            }
        }
        // isChange gates this timer, so after a hop the boss has to reach the new waypoint before
        // the wait starts counting.
        if (timeMove + timeNextMove < Time.time && isChange)
        {
            ChangeMove();
        }
        // timeAttack starts at zero, so the first attack fires as soon as canAttack turns true.
        if (canAttack && timeAttack + timeNextAttack < timeSys)
        {
            timeAttack = timeSys;
            controller.AttackPlayer();
        }
        controller.BossMoveAnim(currPathMove.posMove.position, posCenter.position);
    }
    public void ChangeMove()
    {
        valRan = Random.Range(0, currPathMove.canNextMove.Length);
        pathIndex = valRan;
        isChange = false;
        currPathMove = pathMove[currPathMove.canNextMove[pathIndex]];
        if (currPathMove.wait)
            timeNextMove = currPathMove.timeWait;
        else timeNextMove = 0;
        isAttack = true;
    }
}
