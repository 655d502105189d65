/*
 * Spawns enemies and power-ups for one level on timers and decides how the level ends. Awake
 * publishes the instance as _static and prepares the shared power-up pools plus the pools for the
 * selected character. Update then counts time, calling CreateNewObstacle every timeEnemy seconds
 * and CreateNewPowerup every timePowerUp seconds. After timeCompeleteGame seconds it either
 * finishes the level four seconds later or brings in the boss. completeGame, which CompleteGame
 * and ReviveGameOver set and ScrollBackground reads, stops spawning, and CheckRevivePlayer decides
 * on each death between a revive offer, an ad and game over.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleController : MonoBehaviour {

    public static ObstacleController _static;

    public float timeEnemy, timePowerUp;

    [HideInInspector]
    public bool completeGame = false;
    public bool isTrial;
    public bool isBoss;
    public float timeCompeleteGame ;
    public float timeShowShurikenBoss;
    public bool isRevive;

    public GameObject objBoss;

    public List<ObjPool> listPowerUp;
    

    public List<ObjPool> listPower1;
    public List<ObjPool> listPower2;
    public List<ObjPool> listPower3;
    public List<ObjPool> listPower4;

    public ObjPool powerKillBoss;
    Transform tranParentPowerUp;
    public GameObject completeLevel;

    int idEnemyGen;
    GenEnemyController genEnemy;
    bool isShowBoss;
    TypePlayer typePlayer;

    int numSameEnemy, countEnemy;
    int reviveCount;
    float timeGenEnemy, timeCountEnemy, timeCountPowerUp;
    bool finishShowGame = false;
    GameObject distance;
    //45.5m --> 114.9m for map 4
    public bool ismap4;
    //94.3m ---> 212.5m for map 9
    public bool ismap9;
    public bool ismap30, ismap35, isEndless;
    /// <summary>
    /// Countdown for maps 30 and 35: CompleteGame has to be called twice before the end of the
    /// level is shown.
    /// </summary>
    int count = 2;
    void Awake()
    {
        isRevive = true;
        _static = this;
        foreach (var item in listPowerUp)
        {
            item.InitObj(tranParentPowerUp);
        }
        if (isTrial)
        {
            // Trial characters are stored as 1 to 4; any other value leaves typePlayer at its
            // default and prepares no character pool.
            switch (PlayerPrefs.GetInt("isSelecedTrialPlayer", 0))
            {
                case 1:
                    typePlayer = TypePlayer.Player2;
                    foreach (var item in listPower1)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 2:
                    typePlayer = TypePlayer.Player3;
                    foreach (var item in listPower2)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 3:
                    typePlayer = TypePlayer.Player4;
                    foreach (var item in listPower3)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 4:
                    typePlayer = TypePlayer.Player5;
                    foreach (var item in listPower4)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
            }
        }
        else
        {
            switch (PlayerPrefs.GetInt("isSelecedPlayer", 0))
            {
                // Characters 0 and 1 share listPower1, and getPowerUpPlayer maps them the same
                // way.
                case 0:
                    typePlayer = TypePlayer.Player1;
                    foreach (var item in listPower1)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 1:
                    typePlayer = TypePlayer.Player2;
                    foreach (var item in listPower1)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 2:
                    typePlayer = TypePlayer.Player3;
                    foreach (var item in listPower2)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 3:
                    typePlayer = TypePlayer.Player4;
                    foreach (var item in listPower3)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
                case 4:
                    typePlayer = TypePlayer.Player5;
                    foreach (var item in listPower4)
                    {
                        item.InitObj(tranParentPowerUp);
                    }
                    break;
            }
        }
        if (isBoss)
        {
            powerKillBoss.InitObj(tranParentPowerUp);
        }
        System.GC.Collect();
    }
    // Use this for initialization
    void Start()
    {
        reviveCount = 0;
        genEnemy = GetComponent<GenEnemyController>();
        timeGenEnemy = 0f;
        timeCountEnemy = 0;
        timeCountPowerUp = 0;
        finishShowGame = false;
        distance = GameObject.FindGameObjectWithTag("Distance");
        ManageGameAds.control.ShowBanner();
    }

    // Update is called once per frame
    void Update()
    {
        // While the player is dead, the enemy and power-up timers run backwards and the level
        // timer stops, so time spent dead is added to the next wait: 1.5 s counted plus 2 s dead
        // leaves -0.5, which needs timeEnemy + 0.5 s after the revive.
        if (PlayerController.Static.playDie)
        {
            
            timeCountEnemy -= Time.deltaTime;
            timeCountPowerUp -= Time.deltaTime;
            return;
        }
        timeGenEnemy += Time.deltaTime;
        timeCountEnemy += Time.deltaTime;
        timeCountPowerUp += Time.deltaTime;

        if (timeCountEnemy >= timeEnemy)
        {
            timeCountEnemy = 0f;
            Invoke("CreateNewObstacle", 0);
        }
        if (timeCountPowerUp >= timePowerUp)
        {
            timeCountPowerUp = 0f;
            Invoke("CreateNewPowerup", 0);
        }
        // finishShowGame makes this fire once, and from here on levels without a boss stop
        // spawning enemies.
        if (timeGenEnemy >= timeCompeleteGame && !finishShowGame)
        {
            finishShowGame = true;
            if (!isBoss)
                Invoke("CompleteGame", 4f);
            else
                Invoke("InstanceBoss", 0);
        }

    }

    //Create obstacle in range to the player character
    public void CreateNewObstacle()
    {
        if (completeGame)
            return;
        if (finishShowGame && !isBoss)
        {
            return;
        }
        if (PlayerController.Static.playDie)
            return;
        // Enemies come in batches of one type. When countEnemy reaches numSameEnemy, the call only
        // picks the next type through RandGetEnemy and a batch size of 1 or 2, and spawns nothing.
        // Example with size 2: spawn, spawn, pick. With both counters at zero, the first call only
        // picks.
        if (numSameEnemy <= countEnemy)
        {
            idEnemyGen = genEnemy.RandGetEnemy(idEnemyGen);
            numSameEnemy = Random.Range(1, 3);
            countEnemy = 0;
        }
        else
        {
            countEnemy++;
            genEnemy.GenEnemy(idEnemyGen);
            
        }
    }
    //Create new powerup when the player character
    //pick up a power up
    public void CreateNewPowerup()
    {
        GameObject newObj = null;
        // Once the boss is out, every power-up is the kill-boss one, even after completeGame is
        // set.
        if (isShowBoss)
        {
            newObj = powerKillBoss.GetObjWithPos();
            newObj.SetActive(true);
            return;
        }
        if (completeGame)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so this is an even choice between 0 and
        // 1, and the default case is never reached.
        switch(Random.Range(0, 2))
        {
            case 0: newObj = listPowerUp[Random.Range(0, listPowerUp.Count)].GetObjWithPos(); break;
            case 1: newObj= getPowerUpPlayer();break;
            default: newObj = listPowerUp[Random.Range(0, listPowerUp.Count)].GetObjWithPos(); break;
        }
        newObj.SetActive(true);
    }
    public GameObject getPowerUpPlayer()
    {
        // Maps the chosen character to its list; a type with no case returns null.
        switch (typePlayer)
        {
            case TypePlayer.Player1:    return listPower1[Random.Range(0, listPower1.Count)].GetObjWithPos(); 
            case TypePlayer.Player2:    return listPower1[Random.Range(0, listPower1.Count)].GetObjWithPos();
            case TypePlayer.Player3:    return listPower2[Random.Range(0, listPower2.Count)].GetObjWithPos();
            case TypePlayer.Player4:    return listPower3[Random.Range(0, listPower3.Count)].GetObjWithPos();
            case TypePlayer.Player5:    return listPower4[Random.Range(0, listPower4.Count)].GetObjWithPos();
            default:return null;
        }
    }
    public void CompleteGame()
    {
        // On maps 30 and 35 this branch leaves completeGame unchanged and only the second call
        // shows the end of the level.
        if(ismap30 || ismap35)
        {
            count--;
            if (count == 0)
            {
                SoundController.Instance.MusicComplete();
                Instantiate(completeLevel);
            }
        }
        else
        {
            completeGame = true;
            SoundController.Instance.MusicComplete();
            Instantiate(completeLevel);
            if (ismap4 || ismap9)
            {
                // The rating prompt is skipped once the RateApp key holds 1.
                if (PlayerPrefs.GetInt("RateApp") == 1)
                    return;
                MNUseExample.Static.RateApp();
            }
        }
        
    }

    public void InstanceBoss()
    {
        SoundController.Instance.StopMusicBG();
        // isShowBoss switches CreateNewPowerup to the kill-boss pool; the distance display found
        // in Start is hidden.
        isShowBoss = true;
        Instantiate(objBoss);
        distance.gameObject.SetActive(false);
    }
    public void RevivePlayer()
    {
        PlayerController.Static.endGame = false;
        PlayerController.Static.playDie = false;
        PlayerController.health = 0;
        PlayerController.Static.isLeft = false;
        SonicBlast.Static.gameObject.SetActive(true);
        SonicBlast.Static.Activate();


        PlayerController.Static.myTransform.localEulerAngles = new Vector3(0, 0, -90);
        PlayerController.Static.myTransform.position = new Vector3(-3.8f, -3.6f, 0);
        PlayerController.Static.myTransform.localScale = new Vector3(1.1f, 1.1f, 1);
        // Scrolling restarts at five units per second downward, scaled by the grow factor: a grow
        // speed of 1.2 gives (0, -6, 0).
        SpeedController.scrollingSpeed =new Vector3(0, -5f*SpeedController.controller.GetGrowSpeed(),0);
    }

    //true neu co the hoi sinh
    public bool CheckRevivePlayer()
    {
        // Endless mode never offers a revive: it pauses, shows the interstitial, hides the banner
        // and goes straight to game over, yet still returns true.
        if (isEndless)
        {
            Time.timeScale = 0;
            ManageGameAds.control.ShowFullAds();
            ManageGameAds.control.HideBanner();
            ReviveGameOver();
            return true;
        }
        if (isRevive && reviveCount < 2)
        {
            // The first offer needs timeDistance strictly between 30 and 60 with no revive used;
            // the second needs more than 60 on a level at least 80 s long. Example: a death at 45
            // gives an offer and a count of 1, a death at 70 gives an offer and a count of 2, and
            // a third death returns false. A death at exactly 30 or 60 gives no offer.
            if (UI_InGame.timeDistance > 30 && reviveCount == 0 && UI_InGame.timeDistance < 60)
            {
                Time.timeScale = 0;
                UI_InGame._static.ShowRevive();
                reviveCount = 1;
                return true;
            }
            if (UI_InGame.timeDistance>60 && reviveCount<=1 && timeCompeleteGame>=80)
            {
                Time.timeScale = 0;
                UI_InGame._static.ShowRevive();
                reviveCount = 2;
                return true;
            }
        }
        return false;
    }
    public void ReviveGameOver()
    {
        PlayerController.health = 0;
        UI_InGame._static.GameoverUI.SetActive(true);
        UI_InGame._static.GameoverUI.GetComponent<UIQuestOver>().ShowResult();
        // Sets the completion flags on both the UI and this controller, and endGame together with
        // completeGame also halts ScrollBackground.
        UI_InGame._static.completeLevel = true;
        _static.completeGame = true;
        PlayerController.Static.endGame = true;
    }
}
