/*
 * Routes the Android back key (Escape) to per-scene behaviour through one persistent instance.
 * After each scene load it keeps the first five letters of the scene name, and each Escape release
 * picks a handler from that prefix. Popups register themselves into a two-slot stack through
 * SetLayer and CloseLayer. In the menu and gameplay scenes a registered popup gets the key first,
 * and the scene action runs only when no popup is registered.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackKeyManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; the getter creates a host object when none exists yet.
    /// </summary>
    static BackKeyManager instance;
    string sceneName = "HomeS"; // string first

    BasePopup[] layer = new BasePopup[2]; // saved arrays of popups

    /// <summary>
    /// The instance.
    /// </summary>
    public static BackKeyManager Instance
    {
        get
        {
            if (instance == null)
            {
                // AddComponent runs Awake at once, and Awake stores the new component as instance
                // before this line assigns it again.
                instance = new GameObject().AddComponent<BackKeyManager>();
                instance.gameObject.name = instance.GetType().Name;
            }
            return instance;
        }
    }

    void Awake()
    {
        // A second copy, such as one placed in a scene loaded later, destroys its own object so
        // only the first survives.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        layer[0] = null;
        layer[1] = null;

        DontDestroyOnLoad(this);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            UpdateBackKey();// check scene is Current
        }
    }

    void UpdateBackKey()
    {
        if (sceneName == "HomeS")
            UpdateBackKeyHomeSceen();
        else if (sceneName == "Story")
            UpdateBackKeyStory();
        else if (sceneName == "MainM")
            UpdateBackKeyMainMenu();
        else if (sceneName == "Level")
            UpdateBackKeyGameplay();
        else if (sceneName == "Trial")
            UpdateBackKeyTrial();
    }
    // home sceen
    void UpdateBackKeyHomeSceen()
    {
        Application.Quit();
    }
    // intro sceen
    void UpdateBackKeyStory()
    {
        SceneManager.LoadScene("MainMenu");
    }
    // menu sceen
    void UpdateBackKeyMainMenu()
    {
        if (!HandleLayer())
        {
            SceneManager.LoadScene("HomeScreen");
        }
    }
    // play trial sceen
    void UpdateBackKeyGameplay()
    {
        if (!HandleLayer())
        {
            UI_InGame._static.ClickButton("Pause");
        }
    }
    void UpdateBackKeyTrial()
    {
    }


    void OnLevelWasLoaded()
    {
        // Popups from the previous scene are forgotten so a stale reference can't take the next
        // back press.
        ClearArrayLayer();
        sceneName = Application.loadedLevelName;
        // Only the first five letters are kept, so a scene named "Level12" yields "Level" and goes
        // to the gameplay handler.
        sceneName = sceneName.Substring(0, 5);
    }

    void ClearArrayLayer()
    {
        for (int i = 0; i < layer.Length; i++)
        {
            layer[i] = null;
        }
    }

    /// <summary>
    /// Sets the layer.
    /// </summary>
    /// <param name="layer">Layer.</param>
    public void SetLayer(BasePopup layer)
    {
        // Fills the lower slot first, then the upper one; a third popup opened while both slots
        // are full is not tracked.
        if (this.layer[0] == null)
        {
            this.layer[0] = layer;
        }
        else if (this.layer[1] == null)
        {
            this.layer[1] = layer;
        }
    }

    /// <summary>
    /// Closes the layer.
    /// </summary>
    /// <param name="layer">Layer.</param>
    public void CloseLayer(BasePopup layer)
    {
        // Only the matching slot is cleared and the other is left as it is; a popup found in
        // neither slot changes nothing.
        if (this.layer[1] == layer)
        {
            this.layer[1] = null;
        }
        else if (this.layer[0] == layer)
        {
            this.layer[0] = null;
        }
    }

    /// <summary>
    /// Handles the layer.
    /// </summary>
    /// <returns><c>true</c>, if layer was handled, <c>false</c> otherwise.</returns>
    bool HandleLayer()
    {
        bool r = false;
        // The upper slot wins, so with two popups open only that one receives OnBackKeyDown;
        // returning true keeps the scene action from running.
        if (layer[1] != null)
        {
            layer[1].OnBackKeyDown();
            r = true;
        }
        else if (layer[0] != null)
        {
            layer[0].OnBackKeyDown();
            r = true;
        }
        return r;
    }
}
