/*
 * A blast object that deactivates itself at start. After Activate it stays on for two seconds, and
 * it kills Enemy or Home colliders it touches by sending them EffectDie and hiding them.
 */
using UnityEngine;
using System.Collections;

public class SonicBlast : MonoBehaviour
{
    public static SonicBlast Static;
    public Vector2 startPosition;

    public Vector2 endPosition;

    public float time;

    Transform lastObstacle;

    bool paused;

    void Awake()
    {
        // Set in Awake, before Start hides the object, so Static stays usable while the object is
        // inactive.
        Static = this;

    }

    void Start()
    {
        paused = false;
        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy") || other.CompareTag("Home"))
        {
            // SendMessage with default options logs an error if the target has no EffectDie
            // method.
            other.gameObject.SendMessage("EffectDie");
            SoundController.Instance.playSoundFromName("Attack");
            other.gameObject.SetActive(false);
        }
    }

    public void Activate()
    {
        gameObject.SetActive(true);
        Invoke("TurnOff", 2f); //tat dong nay neu muon tinh den van giac
    }

    public void Reset()
    {
        StopCoroutine("Move");
        gameObject.SetActive(false);
    }

    public void SetPauseState(bool state)
    {
        paused = state;
    }

    void TurnOff()
    {
        gameObject.SetActive(false);
        CancelInvoke();
    }

    IEnumerator Move()
    {
        yield return new WaitForSeconds(2f);
        Reset();
    }
}
