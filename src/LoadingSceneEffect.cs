/*
 * Runs a full-screen fade overlay that also loads scenes. Start fades the overlay from opaque to
 * clear. LoadNextScreen fades it back to opaque, shows a loading bar, then loads the named scene
 * asynchronously and feeds its progress into the slider. Update advances whichever fade is active
 * once per frame. At fade boundaries it may call ManageEventCallMainMenu on objCallEvent,
 * depending on ChangeScenesEvent.eventchange. While fading, the Image is a raycast target and
 * blocks clicks beneath it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingSceneEffect : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; other scripts call LoadNextScreen through it.
    /// </summary>
    public static LoadingSceneEffect load;
    [HideInInspector]
    private string nameScence;
    public FadeEffect fadeType;
    public bool isFade;
    public float fadeSpeed;
    public bool ChangeScence;
    public GameObject objCallEvent;
    public GameObject loadingBar;
    public Slider processBar;
    float process;
    bool loadScreen;
    bool isLoading;
    bool firstLoad;
    Image img;

    /// <summary>
    /// The alpha at which the loading bar appears during a fade-out.
    /// </summary>
    float maxShowLoading = 0.6f;
    int maxFade = 1;
    Color colorx = new Color(1f, 1f, 1f, 1f);
    void Awake()
    {

        load = this;
    }

    // Use this for initialization
    void Start()
    {

        loadingBar.SetActive(false);
        img = this.GetComponent<Image>();
        isFade = false;
        loadScreen = false;
        firstLoad = false;

        FadeInChangeScreen();
        // Resets timeScale to 1 at every scene start, so a paused or slowed timeScale does not
        // carry into this scene.
        Time.timeScale = 1f;
    }
    public void FadeInChangeScreen()
    {

        img.raycastTarget = true;
        fadeType = FadeEffect.FadeIn;
        process = maxFade;
        isFade = true;
        firstLoad = true;
    }
    /// <summary>
    /// Resets the slider, remembers the scene name and starts a fade-out. Setting loadScreen makes
    /// the end of that fade start ChangeScene.
    /// </summary>
    public void LoadNextScreen(string nameScene)
    {

        this.processBar.value = 0;
        nameScence = nameScene;
        FadeOutChangeScreen();
        loadScreen = true;


    }
    public void FadeOutChangeScreen()
    {
        img.raycastTarget = true;
        fadeType = FadeEffect.FadeOut;
        process = 0;
        isFade = true;
        // Clearing isLoading re-arms ChangeScene's single-load guard.
        isLoading = false;
    }

    /// <summary>
    /// Starts the load at once without a fade, using the last name set by LoadNextScreen.
    /// </summary>
    public void ChangeScreen()
    {
        CancelInvoke();
        StopAllCoroutines();
        StartCoroutine(ChangeScene());

    }


    // Update is called once per frame
    void Update()
    {

        if (isFade)
        {

            switch (fadeType)
            {
                #region FadeIn

                case FadeEffect.FadeIn:
                    // Runs the Update event once, on the first frame of a fade-in.
                    if (firstLoad)
                    {
                        if (objCallEvent)
                        {
                            switch (ChangeScenesEvent.eventchange)
                            {
                                case EventChange.Update:
                                    objCallEvent.GetComponent<ManageEventCallMainMenu>().ShowShop();
                                    break;
                            }
                        }
                        firstLoad = false;
                    }
                    // Steps are per frame, not per second. With fadeSpeed 1 the alpha drops by
                    // 0.05 each frame, so a full fade takes about 20 frames.
                    process -= 0.05f * fadeSpeed;

                    if (process <= 0)
                    {
                        process = 0;
                        isFade = false;
                        // The overlay stops catching clicks only once it is fully clear, and the
                        // NextMap and MoveToMap events fire only at that point.
                        img.raycastTarget = false;
                        if (objCallEvent)
                        {

                            switch (ChangeScenesEvent.eventchange)
                            {

                                case EventChange.NextMap:
                                    objCallEvent.GetComponent<ManageEventCallMainMenu>().MoveNextMap();
                                    break;
                                case EventChange.MoveToMap:
                                    objCallEvent.GetComponent<ManageEventCallMainMenu>().MoveCharMap();
                                    break;
                            }
                        }



                    }


                    colorx.a = process;
                    img.color = colorx;

                    break;
                #endregion

                #region FadeOut

                case FadeEffect.FadeOut:

                    process += 0.05f * fadeSpeed;
                    // With fadeSpeed 1 the bar appears after about 12 frames, and the load starts
                    // after about 20.
                    if (process >= maxShowLoading)
                    {
                        loadingBar.SetActive(true);
                    }
                    if (process >= maxFade)
                    {
                        process = maxFade;
                        isFade = false;

                        loadingBar.SetActive(true);
                        if (loadScreen)
                        {
                            CancelInvoke();
                            StopAllCoroutines();
                            StartCoroutine(ChangeScene());
                        }

                    }

                    colorx.a = process;
                    img.color = colorx;
                    break;

                    #endregion

            }

        }

    }
    IEnumerator ChangeScene()
    {

        // The guard keeps repeated calls from starting a second async load.
        if (!isLoading)
        {

            isLoading = true;

            AsyncOperation async;
            async = SceneManager.LoadSceneAsync(nameScence);
            while (!async.isDone)
            {
                // progress is the AsyncOperation value between 0 and 1.
                this.processBar.value = async.progress;

                yield return null;
            }
        }
        StopAllCoroutines();

    }
}
