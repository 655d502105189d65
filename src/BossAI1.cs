/*
 * Steers a boss through BossController in two phases. First it only calls BossMoveTo each physics
 * step until posMoveTo is reached, then records that point as the root position and enables
 * attacks two seconds later. After that it cycles through movement modes on a timer, adds a
 * vertical bob from the moveY curve and calls AttackPlayer every timeNextAttack seconds. The
 * resulting target goes to BossMove. All of this pauses while the player is dead.
 */
using UnityEngine;
public class BossAI1 : MonoBehaviour
{
    public BossController controller;

    public TypeMove typeMove;
    public Vector2 moveRandomX;
    public Vector2 flyPosDown;

    public AnimationCurve moveY;
    public float stepTime = 0.1f;
    public float timeRandomPos = 1f;
    public float timeNextAttack = 2f;

    float timeNextRandom, timeTypeMove;

    public float  timeChangeTypeMove=5;
   
    public bool canAttack;
    float timeAttack;

    public Vector3 posMoveTo;

    float time;
    float timeSys;

    Vector3 bossMove;

    Transform playerTranform;
    Transform myTranform;

    bool canMoveY;
    bool AttackPlayer;

    // Use this for initialization
    void Start()
    {
        myTranform = transform;
        time = 0;

        bossMove = Vector3.zero;
        canAttack = false;
        AttackPlayer = false;
        typeMove = TypeMove.MoveRandom;
        CancelInvoke();
    }
    void Attack()
    {
        canAttack = true;
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        if (PlayerController.Static.playDie)
            return; 
        if (!AttackPlayer)
        {
            if (controller.BossMoveTo(posMoveTo))
            {
                 controller.SetRootPos(posMoveTo);
                Invoke("Attack", 2f);
                AttackPlayer = true;
            }
            return;
        }
        if (!playerTranform)
        {
            playerTranform = GameObject.FindGameObjectWithTag("Player").transform;
        }
        timeSys = Time.time;
        // The curve is sampled at time, which stays between 0 and 1, and the result is doubled;
        // FlyDown replaces this y below.
        bossMove.y = moveY.Evaluate(time)*2f;
        switch (typeMove)
        {
            case TypeMove.MovePosXPlayer:
                // Each mode sets its own duration before the switch check below: MovePosXPlayer
                // and MoveRandom last 15 s and FlyDown lasts 5 s.
                timeChangeTypeMove = 15;
                Vector3 p = playerTranform.position;
               
                bossMove.x =p.x;
                canMoveY = false;
                break;
            case TypeMove.MoveRandom:
                timeChangeTypeMove = 15;
                // A new random x around the root is picked only once per timeRandomPos seconds;
                // between picks bossMove.x keeps its value.
                if (timeNextRandom + timeRandomPos < timeSys)
                {
                    timeNextRandom = timeSys;
                    Vector3 rootPos = controller.GetRootPos();
                    bossMove.x = rootPos.x+ Random.Range(moveRandomX.x, moveRandomX.y);
                }
                canMoveY = false;
                break;
            case TypeMove.FlyDown:
                timeChangeTypeMove = 5;
                bossMove.y = flyPosDown.y;
                canMoveY = true; 
                break;
            default:    bossMove.x = playerTranform.position.x; canMoveY = false;  break;
        }
        if (canAttack)
        {
            if (timeAttack+timeNextAttack < timeSys)
            {
                timeAttack = timeSys;
                controller.AttackPlayer();
            }
        }
        // timeTypeMove starts at zero and Time.time counts from app start, so the first mode
        // switch may come on the first step of this phase.
        if (timeTypeMove + timeChangeTypeMove < timeSys)
        {
            timeTypeMove = timeSys;
            ChangeMove();
        }
        controller.BossMove(bossMove, canMoveY);
        // Example with stepTime 0.1: time climbs 0, 0.1 … about 1.0, and the next step would pass
        // 1, so it resets to 0, giving a loop of roughly eleven steps.
        time =  time + stepTime  > 1 ? 0 : time + stepTime;
       
    }
    public void ChangeMove()
    {
        // MoveRandom is only the starting mode; after it the boss alternates between
        // MovePosXPlayer and FlyDown.
        switch (typeMove)
        {
            case TypeMove.MovePosXPlayer:   typeMove = TypeMove.FlyDown;        break;
            case TypeMove.MoveRandom:       typeMove = TypeMove.MovePosXPlayer; break;
            case TypeMove.FlyDown:          typeMove = TypeMove.MovePosXPlayer;   break;
        }
    }
}
