/*
 * Plays a story intro: every page starts hidden, then each one in turn fades in and fills over 100
 * frames. Five seconds after the last page, it loads MainMenu, and a button can call
 * LoadNextScreen to go there at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryGame : MonoBehaviour
{
    public GameObject[] pages;
    private Image img;
    public float timeShow = 2f;
    Color colorx = new Color(1, 1, 1, 0);

    // Use this for initialization
    void Start()
    {
        foreach (GameObject a in pages)
        {
            a.SetActive(false);
        }
        // colorx is shared by all pages, so it is reset to transparent before each fade begins.
        colorx.a = 0;
        StartCoroutine(ShowImage());
    }
    IEnumerator ShowImage()
    {
        foreach(GameObject page in pages)
        {
            img = page.GetComponent<Image>();
            img.color = colorx;
            img.fillAmount = 0;
            page.SetActive(true);
            // Makes 100 steps of 0.01 per frame to reach full alpha and fill. The fade is
            // frame-based, so at 60 fps each page takes about 1.7 seconds.
            for(int i = 0; i < 100; i ++)
            {
                colorx.a += 0.01f;
                img.color = colorx;
                img.fillAmount += 0.01f;
                yield return null;
            }
            colorx.a = 0;
        }

        yield return new WaitForSeconds(5f);
        StopAllCoroutines();
        LoadingSceneEffect.load.LoadNextScreen("MainMenu");
    }
    public void LoadNextScreen()
    {
        SoundController.Instance.playSoundFromName("Click");
        LoadingSceneEffect.load.LoadNextScreen("MainMenu");
    }
}
