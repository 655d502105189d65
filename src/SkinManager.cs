/*
 * Holds the player's power-up flags. Touching a tagged pickup sets its flag and hides the pickup.
 * Each frame, Update switches the fire and shuriken checkbox objects on or off to match, and for
 * the player 3 skin it does the same for the lighting particle. ProgressBar clears the fire,
 * shuriken and lighting flags when their timer runs out, so the visuals follow. Update does
 * nothing while playerController.playDie is true.
 */
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    public static SkinManager Static;
    public GameObject[] ParticlePlayer3;

    public bool isPlayer0;
    public bool isPlayer1;
    public bool isPlayer2;
    public bool isPlayer3;
    public ParticleSystem test;
    public bool isFireIndicator;
    public bool isIceIndicator;
    public bool isTimeSlowIndicator;
    public bool isShurikenIndicator;
    public bool isLightingIndicator;
    public bool isShadownIndicator;
    private PlayerController playerController;

    GameObject checkBoxFire;
    GameObject checkBoxShuriken;

    void Awake()
    {
        Static = this;
    }

    // Use this for initialization
    void Start()
    {
        // FindGameObjectWithTag only finds active objects, so both checkboxes must be active in
        // the scene when Start runs; they are hidden right after.
        checkBoxFire = GameObject.FindGameObjectWithTag("ChecBoxFire");
        checkBoxShuriken = GameObject.FindGameObjectWithTag("CheckBoxShuriken");
        playerController = GetComponent<PlayerController>();
        checkBoxFire.gameObject.SetActive(false);
        checkBoxShuriken.gameObject.SetActive(false);

        isFireIndicator = false;
        isIceIndicator = false;
        if (isPlayer3)
        {
            // Player 3 particles start hidden, and only index 0 is driven later, by the lighting
            // flag.
            for (int i = 0; i < ParticlePlayer3.Length; i++)
            {
                ParticlePlayer3[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Each tag is tested on its own, and nothing in this class clears a flag after Start.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Lighting"))
        {
            isLightingIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Shuriken"))
        {
            isShurikenIndicator = true;
            other.gameObject.SetActive(false);
        }

        if (other.CompareTag("Ice"))
        {
            isIceIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("TimeSlow"))
        {
            isTimeSlowIndicator = true;
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("Fire"))
        {
            isFireIndicator = true;
            other.gameObject.SetActive(false);
        }

        if (other.CompareTag("Shadown"))
        {
            isShadownIndicator = true;
            other.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        if (playerController.playDie == true)
        {
            return;
        }
        Lighting();
        Shuriken();
        TimeSlow();
        Fire();
    }

    public void Lighting()
    {
        // Returns early unless isPlayer3, so ParticlePlayer3 is only indexed for that skin.
        if (isPlayer3 == false)
        {
            return;
        }
        if (isLightingIndicator)
        {
            ParticlePlayer3[0].SetActive(true);
        }
        else
            ParticlePlayer3[0].SetActive(false);
    }

    public void Shuriken()
    {
        if (isShurikenIndicator)
        {
            checkBoxShuriken.SetActive(true);
        }
        else
            checkBoxShuriken.SetActive(false);
    }

    public void TimeSlow()
    {
    }
    public void Fire()
    {
        if (isFireIndicator)
        {
            checkBoxFire.SetActive(true);
        }
        else
            checkBoxFire.SetActive(false);
    }
}
