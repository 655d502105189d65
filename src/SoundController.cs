/*
 * Keeps one persistent audio manager across scenes: the first instance becomes the static
 * singleton and survives scene loads, and later copies destroy their objects. Music and sfx
 * switches are restored from PlayerPrefs in Awake, and each scene load chooses which music source
 * plays by scene name. Sound effects are requested by name: the name's index in ClipsName selects
 * the matching entry of Clips, which plays on one of two sources.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	static SoundController instance;

	public AudioSource[] audioSources;

	public AudioClip[] Clips;

	public string[] ClipsName;

	public AudioSource homeScreen;
	public AudioSource musicBackground;
	public AudioSource mainMenu;
	public AudioSource ShowBoss;
	public AudioSource completeGame;
	public AudioSource doublekill;
	public bool isOnMusic;
	public bool isOnSfx;

	public float volumeSfxValue;

    public static SoundController Instance
	{
		get {
			// If Instance is read before a scene's controller has woken, a bare controller is
			// created, and its sources and clip arrays are unassigned.
			if (instance == null) {
				instance = new GameObject ().AddComponent<SoundController> ();
				instance.gameObject.name = instance.GetType ().Name;
			}

			return instance;
		}
	}

	private void Start()
	{
		homeScreen.Play();
	}

	private void OnLevelWasLoaded()
	{
        switch (Application.loadedLevelName)
        {
            case "HomeScreen":
                homeScreen.Play();
                mainMenu.Stop();
                musicBackground.Stop();
				ShowBoss.Stop();
				break;
            case "MainMenu":
                homeScreen.Stop();
                mainMenu.Play();
                musicBackground.Stop();
				ShowBoss.Stop();
                break;
            default:
                homeScreen.Stop();
                mainMenu.Stop();
				ShowBoss.Stop();
				playSoundFromName("Go");
                musicBackground.Play();
                break;
        }
    }

    void Awake()
	{
		Debug.Log ("sound control awake");
		// Destroy is deferred, so a duplicate still runs the rest of this Awake.
		if (instance != null) {
			Destroy (this.gameObject);
		} else {
			instance = this;
		}

		DontDestroyOnLoad (this);
        float musicValue;
		// A missing key counts as on; only a stored 1 keeps music on, and any other value turns it
		// off.
		if (!PlayerPrefs.HasKey ("Music"))
		{
			musicValue = 1;
			isOnMusic = true;
		} else if (PlayerPrefs.GetInt("Music") == 1)
		{
			musicValue = 1;
			isOnMusic = true;
		}
		else
		{
			musicValue = 0;
			isOnMusic = false;
		}

		if (!PlayerPrefs.HasKey ("Sfx"))
		{
			volumeSfxValue = 1;
			isOnSfx = true;
		}
		else if (PlayerPrefs.GetInt("Sfx") == 1)
		{
			volumeSfxValue = 1;
			isOnSfx = true;
		}
		else
		{
			volumeSfxValue = 0;
			isOnSfx = false;
		}

		SetOnOffMusic(isOnMusic);		
		SetOnOffSfx(isOnSfx);
	}

	public void SetOnOffMusic(bool value)
	{
        isOnMusic = value;
		if (value)
		{
            // With music on, the background track plays at 0.4 and the other music sources at full
            // volume; with music off, all of them are muted.
            musicBackground.volume = 0.4f;
			ShowBoss.volume = 1f;
			completeGame.volume = 1f;
			mainMenu.volume = 1f;
			homeScreen.volume = 1f;
			doublekill.volume = 1f;
		}
		else
		{
			musicBackground.volume = 0;
			ShowBoss.volume = 0f;
			completeGame.volume = 0f;
			mainMenu.volume = 0;
			homeScreen.volume = 0;
			doublekill.volume = 0f;
		}
	}

	public void SetOnOffSfx(bool value)
	{
		isOnSfx = value;
		if (value)
		{
			volumeSfxValue = 1;
		}
		else
		{
			volumeSfxValue = 0;
		}
	}	

    public void playSoundFromName(string clipName)
	{
		// Muted sfx return before the lookup. An unknown name gives an index of -1, and Clips[-1]
		// then throws.
		if (volumeSfxValue == 0)
			return;
		int noteIndex = System.Array.IndexOf(ClipsName, clipName);

		swithAudioSources(Clips[noteIndex]);
	}

	public void StopSounds()
	{
		GetComponent<AudioSource>().Stop();
	}

	private void swithAudioSources(AudioClip clip)
	{
		// Check if the first one is already playing. If it is, play the other one.
		if(audioSources[0].isPlaying)
		{
			// With only two sources, a clip requested while the first is busy layers onto the
			// second even if that one is playing too.
			audioSources[1].PlayOneShot(clip);
		}
		else
		{
			audioSources[0].PlayOneShot(clip);
		}
	}

	public void StopMusicBG()
	{
		// Swaps the background loop for the boss music.
		ShowBoss.Play();
		musicBackground.Stop();
	}

	public void MusicComplete()
    {
		completeGame.Play();
		musicBackground.Stop();
		ShowBoss.Stop();
    }

	public void StopGame()
    {
		completeGame.Stop();
		musicBackground.Stop();
		ShowBoss.Stop();
    }

}
