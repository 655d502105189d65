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
            // This takes 49 * 0.36 = 17.64 a second, so the light is gone in about 0.4 s (24
            // frames at 60 fps).
            this.gameObject.GetComponent<Light>().intensity -= (Time.deltaTime * Sqr) * 0.36f;
            if (this.gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
