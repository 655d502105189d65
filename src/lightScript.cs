using UnityEngine;

/// <summary>
/// A flash that starts at intensity 7, fades each frame and destroys itself at 0.
/// </summary>
public class lightScript : MonoBehaviour
{
    private bool Impact;
    public float Sqr;
    // Use this for initialization
    void Start()
    {
        Impact = true;
        this.gameObject.GetComponent<Light>().intensity = 7;
        // Squares the intensity and keeps its sign: 7 gives 49.
        Sqr = ((this.gameObject.GetComponent<Light>().intensity * this.gameObject.GetComponent<Light>().intensity) *
            (this.gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1));
    }

    // Update is called once per frame
    void Update()
    {
        if (Impact)
        {
            // At 60 fps this takes 49 * 0.0001 * 60 = 0.294 per frame, so the light is gone in
            // about 24 frames.
            this.gameObject.GetComponent<Light>().intensity -= (1 / Time.deltaTime * Sqr) * 0.0001f;
            if (this.gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
