/*
 * Defines a waypoint graph and a boss driver that walks it. Each physics step BossAI2 checks
 * whether the boss is within errNum of the current waypoint on both axes. After arriving it waits
 * timeNextMove seconds, then jumps to a random neighbour listed in canNextMove. Attacks start two
 * seconds after Start and then repeat every timeNextAttack seconds, and BossMoveAnim receives the
 * target and posCenter every step.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PathAIMove
{
    public Transform posMove;
    /// <summary>
    /// Holds indices into the owner's pathMove list and needs at least one entry, since ChangeMove
    /// indexes it directly.
    /// </summary>
    [Tooltip("Id other posMove")]
    public int[] canNextMove;
    public bool canAttack;
    public bool wait;
    public float timeWait;
}
public class BossAI2 : MonoBehaviour
{
    public BossController controller;
    public List<PathAIMove> pathMove;
    public int pathIndex;
    public float errNum=0.1f;
    public float timeNextAttack = 2f;
    public float timeNextMove = 2;
    public Transform posCenter;

    Transform playerTranform;
    Transform myTranform;
    PathAIMove currPathMove;

  
    float timeMove;
    int valRan;
    bool isChange;
    float timeAttack;
    float time;
    float timeSys;
    bool isAttack;
    bool canAttack;
    // Use this for initialization
    void Start() {
        myTranform = transform;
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
    void FixedUpdate() {
        if (!playerTranform)
        {
            playerTranform = GameObject.FindGameObjectWithTag("Player").transform;

        }
        timeSys = Time.time;
        if (Mathf.Abs(currPathMove.posMove.position.x - myTranform.position.x) <= errNum)
        {
            if (Mathf.Abs(currPathMove.posMove.position.y - myTranform.position.y) <= errNum)
            {
                // Arrival is stamped only once, so timeMove marks the first step within range, not
                // the latest one.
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
        if (timeMove + timeNextMove < Time.time && isChange)
        {
            ChangeMove();
        }
        if (canAttack && timeAttack + timeNextAttack < timeSys)
        {
            timeAttack = timeSys;
            controller.AttackPlayer();
        }
        controller.BossMoveAnim(currPathMove.posMove.position, posCenter.position);
    }
    public void ChangeMove()
    {
        // pathIndex becomes a position within canNextMove, not a waypoint id: with canNextMove {2,
        // 5} and a roll of 1, pathIndex is 1 and the next waypoint is pathMove[5].
        valRan = Random.Range(0, currPathMove.canNextMove.Length);
        pathIndex = valRan;
        isChange = false;
        currPathMove = pathMove[currPathMove.canNextMove[pathIndex]];
        // A waypoint without wait lets the boss leave on the first step after it arrives.
        if (currPathMove.wait)
            timeNextMove = currPathMove.timeWait;
        else timeNextMove = 0;
        isAttack = true;
    }
}
