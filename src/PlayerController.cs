/*
 * Drives the runner character. Each frame it checks for ground, lets a click switch sides only
 * from the ground, picks the Spine animation and tells SkeletonGhostWild whether to draw its
 * trail. Trigger contacts do the rest by tag: coins add to the saved total, enemies die when hit
 * in the air but cost health on the ground, power-ups set flags, and the end or death contacts
 * schedule CompleteGame or StopGame. Health is static and starts at 0 in Awake, so the first
 * unshielded hit drops it below zero and ends the run.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the latest instance; Raven reads isGrounded through it.
    /// </summary>
    public static PlayerController Static = null;
    public SkeletonAnimation skeletonAnimation;
    public SkeletonGhostWild skeletonGhostWild;

    string currentAnimation;
    public Animation myAnimation;

    public bool isLeft;

    public bool isMagnetIndicator;
    public bool isFastSpeedIndicator;
    public bool isX2CoinIndicator;

    public bool isGrounded;
    public float radius;
    public float RadiusMagnet;
    /// <summary>
    /// Static and shared by every instance: 0 means one hit is left, a shield raises it to 1, and
    /// any value below 0 means dead.
    /// </summary>
    public static int health;

    public float smoothTime;
    public float speedSmooth;
    Vector2 smooth = Vector2.zero;
    public bool isPlayer2;
    /// <summary>
    /// Coins credited by the most recent coin pickup.
    /// </summary>
    public int tien;
    [HideInInspector]
    public bool playDie;
    public ParticleSystem shieldParticle;
    public ParticleSystem x2CoinParticle;
    public GameObject magnetParticle;
    /// <summary>
    /// Enemies killed since the player last touched ground; UpdateMovePlayer resets it while
    /// grounded.
    /// </summary>
    int doubleKill = 0;

    public bool endGame;
    [HideInInspector]
    public Transform myTransform;
    void Awake()
    {
        Static = this;
        myTransform = transform;
        health = 0;
        doubleKill = 0;
    }

    /// <summary>
    /// Lives for the second character: the first hit drops index to 0 and health to 0, the second
    /// hit drops both to -1 and ends the run, so this character survives one hit without a shield.
    /// </summary>
    private int index =1;
    // Use this for initialization
    void Start()
    {
        // Starting scroll speed scales with SpeedController's growth factor; for example, a factor
        // of 1.2 gives a downward speed of 6.
        SpeedController.scrollingSpeed = new Vector3(0, -5f * SpeedController.controller.GetGrowSpeed(), 0f);
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        myAnimation = GetComponent<Animation>();
        skeletonGhostWild = GetComponent<SkeletonGhostWild>();
        playDie = false;
        shieldParticle.gameObject.SetActive(false);
        x2CoinParticle.gameObject.SetActive(true);
        magnetParticle.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // This check runs every frame, so the upward scroll and die animation are reapplied on
        // each Update; SetAnimation ignores the repeat because the name is unchanged.
        if (health < 0)
        {
            //tell background to scroll upward
            SpeedController.scrollingSpeed = new Vector3(0f, 6f, 0f);
            playDie = true;
            SetAnimation("die", true);

        }
        UpdateMovePlayer();
        UpdateMagnetCoin();
    }

    public void UpdateMovePlayer()
    {
        // Grounded means a collider on the GroundCheck layer lies within radius of the player; the
        // shift turns the layer index into a one-layer mask.
        isGrounded = Physics2D.OverlapCircle(transform.position, radius, 1 << LayerMask.NameToLayer("GroundCheck"));

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // Clicks are ignored while dying or while airborne with health left, so a side switch
            // can start only from the ground.
            if (playDie)
                return;
            if (!isGrounded && health >= 0)
                return;

            // isLeft flips and the matching clip moves the player across; only the RightToLeft
            // branch resets the scale.
            if (!isLeft)
            {
                myAnimation.Play("LeftToRight");
                isLeft = true;
                SoundController.Instance.playSoundFromName("Jump");
            }
            else
            {
                myAnimation.Play("RightToLeft");
                isLeft = false;
                transform.localScale = new Vector3(1, 1, 1);
                SoundController.Instance.playSoundFromName("Jump");
            }
        }

        // Airborne: the non-looping jump plays and the run ghosts stop; with fast speed on, the
        // standing-fade trail stops too.
        if (!isGrounded && health >= 0)
        {
            SetAnimation("jump", false);
            skeletonGhostWild.isRun = false;

            if (isFastSpeedIndicator)
            {
                skeletonGhostWild.isStandFade = false;
            }
        }

        // Grounded: the run loop plays, and fast speed swaps the plain run ghosts for the fading
        // trail; landing also ends any kill chain.
        if (isGrounded)
        {
            SetAnimation("run", true);
            skeletonGhostWild.isRun = true;
            if (isFastSpeedIndicator)
            {
                skeletonGhostWild.isRun = false;
                skeletonGhostWild.isStandFade = true;
            }

            doubleKill = 0;
        }
    }

    /// <summary>
    /// An unchanged name returns early, so calling this every frame never restarts the clip;
    /// otherwise the bones go back to setup pose before track 0 changes, so no key from the old
    /// clip lingers.
    /// </summary>
    private void SetAnimation(string name, bool loop)
    {
        if (name == currentAnimation)
        {
            return;
        }
        skeletonAnimation.skeleton.SetBonesToSetupPose();
        skeletonAnimation.state.SetAnimation(0, name, loop);
        currentAnimation = name;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Coin"))
        {
            SoundController.Instance.playSoundFromName("Coin");
            // Each coin adds 3 to the saved total at once, twice that while x2 coin is on.
            tien = isX2CoinIndicator ? 6 : 3;
            // The total is written to PlayerPrefs on every pickup rather than at the end of the
            // run.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + tien);
            QuestManager.CollectItem(TargetQuest.Coin);


            other.gameObject.SetActive(false);
        }
        // The object must carry a CubeEnemy component; disabling it stops that object, and
        // CompleteGame runs 2 seconds later.
        if (other.CompareTag("CompleteLevel"))
        {
            QuestManager.CollectItem(TargetQuest._completeLevel);
            other.GetComponent<CubeEnemy>().enabled = false;
            Invoke("CompleteGame", 2f);
        }
        else if (other.CompareTag("Home"))
        {
            other.gameObject.SetActive(false);
            // A Home contact costs a hit like a grounded enemy: health drops by one and the shield
            // effect is hidden.
            health -= 1;
            shieldParticle.gameObject.SetActive(false);
            // Health is overwritten from index here, so a shield picked up earlier gives this
            // character no extra protection.
            if (isPlayer2)
            {
                index--;
                SoundController.Instance.playSoundFromName("Player2");
                GetComponent<SkeletonAnimation>().Skeleton.SetColor(Color.red);
                health = index;
            }
            if (health < 0)
            {
                if (!isPlayer2)
                    SoundController.Instance.playSoundFromName("Hurt");
                // StopGame waits 3 seconds so the death clip can play; the clip is chosen by which
                // side of x = 0 the player is on.
                Invoke("StopGame", 3f);
                if (transform.position.x < 0)
                    myAnimation.Play("Die");
                else
                    myAnimation.Play("DieRight");
                playDie = true;

                UI_InGame._static.completeLevel = true;
            }
        }
        else if (other.CompareTag("Enemy")|| other.CompareTag("BossWeapon"))
        {
            // The enemy is removed and counted for quests whether or not the player is grounded;
            // it must carry a QuestItem component.
            other.gameObject.SetActive(false);
            QuestManager.CollectItem(other.GetComponent<QuestItem>().target);
            // An airborne hit kills the enemy; the second kill before landing plays the
            // double-kill sound, and later kills in the same jump do not.
            if (!isGrounded)
            {
                SoundController.Instance.playSoundFromName("Attack");
                other.gameObject.SetActive(false);
                doubleKill++;
                if (doubleKill == 2)
                {
                    SoundController.Instance.doublekill.Play();
                }
            }
            else
            {
                // A grounded hit follows the same health, second-character and death steps as a
                // Home contact, except that the hurt sound plays for either character.
                health -= 1;
                shieldParticle.gameObject.SetActive(false);
                if (isPlayer2)
                {
                    index--;
                    SoundController.Instance.playSoundFromName("Player2");
                    GetComponent<SkeletonAnimation>().Skeleton.SetColor(Color.red);
                    health = index;
                }
                if (health < 0)
                {
                    SoundController.Instance.playSoundFromName("Hurt");
                    Invoke("StopGame", 3f);
                    if (transform.position.x < 0)
                        myAnimation.Play("Die");
                    else
                        myAnimation.Play("DieRight");
                    playDie = true;

                    UI_InGame._static.completeLevel = true;
                }
            }
        }
        else if (other.CompareTag("Magnet"))
        {
            SoundController.Instance.playSoundFromName("Powerup");
            // The sound plays even after death, but the magnet is not turned on then.
            if (health < 0)
                return;
            isMagnetIndicator = true;
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("FastSpeed"))
        {
            if (health < 0)
                return;
            isFastSpeedIndicator = true;
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("Shield"))
        {
            if (health < 0)
                return;
            // The shield sets health to 1 rather than adding to it, so two shields still block
            // only one hit.
            health = 1;
            shieldParticle.gameObject.SetActive(true);
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("X2Coin"))
        {
            if (health < 0)
                return;
            isX2CoinIndicator = true;
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("Boss"))
        {
            // Touching the boss deals it 5 damage and costs the player nothing.
            other.GetComponent<BossController>().GetHurt(5f);
        }
        else if (other.CompareTag("Boss5"))
        {
            // Boss5 hurts the player in the air as well as on the ground, with the same steps as a
            // Home contact.
            health -= 1;
            shieldParticle.gameObject.SetActive(false);
            if (isPlayer2)
            {
                index--;
                SoundController.Instance.playSoundFromName("Player2");
                GetComponent<SkeletonAnimation>().Skeleton.SetColor(Color.red);
                health = index;
            }
            if (health < 0)
            {
                if (!isPlayer2)
                    SoundController.Instance.playSoundFromName("Hurt");
                Invoke("StopGame", 3f);
                if (transform.position.x < 0)
                    myAnimation.Play("Die");
                else
                    myAnimation.Play("DieRight");
                playDie = true;

                UI_InGame._static.completeLevel = true;
            }
        }
        else if (other.CompareTag("SkillIce"))
        {
            other.GetComponent<IceSkillRender>().DestroyObj();
        }
    }

    /// <summary>
    /// While the magnet is on, each active object tagged Coin within RadiusMagnet in the XY plane
    /// is sent toward the player, and a coin already flying is left as it is. Squared lengths avoid
    /// a square root: with a radius of 3, a coin 2 right and 2 up is caught because 8 &lt; 9.
    /// </summary>
    public void UpdateMagnetCoin()
    {
        if (isMagnetIndicator)
        {
            magnetParticle.SetActive(true);
            // This searches the whole scene every frame while the magnet is on.
            GameObject[] listCoins = GameObject.FindGameObjectsWithTag("Coin");
            foreach (GameObject coin in listCoins)
            {
                if (((Vector2)(coin.transform.position - transform.position)).sqrMagnitude < RadiusMagnet * RadiusMagnet)
                {
                    if (!coin.GetComponent<CoinParticle>().moveToTarget)
                    {
                        coin.GetComponent<CoinParticle>().moveToTarget = true;
                        coin.GetComponent<CoinParticle>().targetPos = myTransform;
                    }

                }
            }

        }
        else
            magnetParticle.SetActive(false);
    }

    /// <summary>
    /// In trial mode a death ends the run and loads the main menu; otherwise the character purchase
    /// screen opens when CheckRevivePlayer returns false.
    /// </summary>
    void StopGame()
    {
        if (ObstacleController._static.isTrial)
        {
            health = 0;
            UI_InGame._static.completeLevel = true;
            ObstacleController._static.completeGame = true;
            endGame = true;

            LoadingSceneEffect.load.LoadNextScreen("MainMenu");
            // The time scale goes back to 1 so the next scene runs at normal speed.
            Time.timeScale = 1;
            ChangeScenesEvent.eventchange = EventChange.Update;

        }
        else
        {
            if (!ObstacleController._static.CheckRevivePlayer())
            {

                UI_InGame._static.BuyCharactor();
            }

        }


    }

    /// <summary>
    /// Trial mode leaves the way StopGame does; a normal run hides the banner, shows a full-screen
    /// ad and opens the result panel.
    /// </summary>
    void CompleteGame()
    {
        if (ObstacleController._static.isTrial)
        {
            health = 0;
            UI_InGame._static.completeLevel = true;
            ObstacleController._static.completeGame = true;
            endGame = true;

            LoadingSceneEffect.load.LoadNextScreen("MainMenu");
            Time.timeScale = 1;
            ChangeScenesEvent.eventchange = EventChange.Update;

        }
        else
        {
            ManageGameAds.control.HideBanner();
            ManageGameAds.control.ShowFullAds();
            health = 0;
            UI_InGame._static.WindUI.SetActive(true);
            UI_InGame._static.WindUI.GetComponent<UIQuestOver>().ShowResult();
            UI_InGame._static.completeLevel = true;
            ObstacleController._static.completeGame = true;
        }
    }
}
