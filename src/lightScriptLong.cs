using UnityEngine;

/// <summary>
/// A flash that starts at intensity 5, fades each frame and destroys itself at 0.
/// </summary>
public class lightScriptLong : MonoBehaviour
{
    private bool Impact;
    public float Sqr;
    // Use this for initialization
    void Start()
    {
        Impact = true;
        this.gameObject.GetComponent<Light>().intensity = 5;
        // Squares the intensity and keeps its sign: 5 gives 25.
        Sqr = this.gameObject.GetComponent<Light>().intensity * this.gameObject.GetComponent<Light>().intensity *
        (this.gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Impact)
        {
            // This takes 25 * 0.18 = 4.5 a second, so the light lasts about 1.1 s (67 frames at
            // 60 fps).
            this.gameObject.GetComponent<Light>().intensity -= (Time.deltaTime * Sqr) * 0.18f;
            if (this.gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
