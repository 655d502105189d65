/*
 * Runs the in-game HUD: each frame it adds elapsed time and score, drains the revive countdown and
 * fills a distance slider toward the finish time taken from ObstacleController. Buttons route
 * through ClickButton by string name, change Time.timeScale and load scenes. Revive goes through a
 * rewarded video or a fallback full-screen ad, and on success restores the player and activates
 * SonicBlast. score and timeDistance are static so other scripts can read them, and Start zeroes
 * them in every scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UI_InGame : MonoBehaviour
{
	public float count;
    private float timeCooldown = 10f;

	public static UI_InGame _static;

	public ProgressBar progressBar;
	public Slider slideProcessRevive;
    public Text scoreText;
    public Slider sliderDictance;

    public GameObject reviveUI;
	public GameObject pauseUI;
	public GameObject GameoverUI;
	public GameObject WindUI;
    public GameObject GoiYMua;
    
    private float timeDirFinish;
    [HideInInspector]
	public bool isRevive;
	public int multiplierValue;
	public static float score;
	public bool completeLevel;
	public static float timeDistance;
	
	private string zoneId = "rewardedVideo";

	void Start()
	{
		_static = this;
		pauseUI.SetActive(false);
		if (GoiYMua != null)
			GoiYMua.SetActive(false);
		GameoverUI.SetActive(false);
		WindUI.SetActive(false);
        reviveUI.SetActive (false);
		timeDistance = 0;
		score = 0;
		isRevive = false;
        sliderDictance.value = 0;
        // The slider shows elapsed seconds over this finish time; e.g. 30 of 120 fills a quarter.
        timeDirFinish = ObstacleController._static.timeCompeleteGame;
	}

	void Update()
	{
		ScoreInGame ();
		TimeColdDownRevive();
        ShowDictanceFinish();            
    }

	public void ShowRevive()
	{
		reviveUI.SetActive (true);
		slideProcessRevive.value = 1;
		isRevive = true;
	}

    public void ShowDictanceFinish()
    {
        sliderDictance.value = timeDistance / timeDirFinish;
    }

	public void TimeColdDownRevive()
	{
		if (!isRevive)
			return;
		// The bar starts full and loses 0.001 per frame, so it empties after 1000 frames whatever
		// the frame rate; Update keeps running when timeScale is 0.
		slideProcessRevive.value -= 0.001f;
		// When the bar empties, the offer is withdrawn and ObstacleController handles game over.
		if (slideProcessRevive.value <= 0) {
			isRevive = false;
			reviveUI.SetActive (false);
            ObstacleController._static.ReviveGameOver();
        }
	}

	void ScoreInGame()
	{
		// completeLevel freezes both the timer and the score once the run ends.
		if (completeLevel)
			return;

		timeDistance += Time.deltaTime;
		if (scoreText != null) {
            // Score grows by multiplierValue per second times the speed factor; e.g. multiplier 10
            // and factor 1.5 over 2 seconds adds 30. Without scoreText nothing is added.
            score += multiplierValue * Time.deltaTime * SpeedController.controller.GetGrowSpeed();
            // Shows a rounded integer padded to at least four digits, so 37.6 becomes 0038.
            scoreText.text = string.Empty + Mathf.RoundToInt (score).ToString ().PadLeft (4, '0');
		}
	}

	public void ClickButton(string ButtonName)
	{
		switch (ButtonName)
		{
		case "Back":
			SoundController.Instance.playSoundFromName("Click");
			LoadingSceneEffect.load.LoadNextScreen("MainMenu");
			// Back restores normal time after starting the load; Map, Update and Next leave
			// timeScale at 0.
			Time.timeScale = 1f;
			break;
		case "Pause":
			SoundController.Instance.playSoundFromName("Click");
			Time.timeScale = 0f;
			pauseUI.SetActive(true);
			break;
		case "Resume":
			SoundController.Instance.playSoundFromName("Click");
			Time.timeScale = 1f;
			pauseUI.SetActive(false);
			break;
		case "Replay":
			SoundController.Instance.playSoundFromName("Click");
			score = 0;
			// Replay reloads the active scene with the score cleared and time stopped.
			Time.timeScale = 0f;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			break;
		case "Map":
			SoundController.Instance.playSoundFromName("Click");
			Time.timeScale = 0;
			LoadingSceneEffect.load.LoadNextScreen("MainMenu");
			ManageGameAds.control.HideBanner();
			// The chosen event is stored in the static ChangeScenesEvent.eventchange for the next
			// scene to read.
			ChangeScenesEvent.eventchange = EventChange.MoveToMap;
			break;
		case "Update" :
			SoundController.Instance.playSoundFromName("Click");
			Time.timeScale = 0;
			LoadingSceneEffect.load.LoadNextScreen("MainMenu");
			ManageGameAds.control.HideBanner();
			ChangeScenesEvent.eventchange = EventChange.Update;
			break;
		case "Next":
			SoundController.Instance.playSoundFromName("Click");
			Time.timeScale = 0;
			LoadingSceneEffect.load.LoadNextScreen("MainMenu");
			ManageGameAds.control.HideBanner();
			ChangeScenesEvent.eventchange = EventChange.NextMap;
			break;
		case "Revive":
			SoundController.Instance.playSoundFromName("Click");
			ViewVideoAds();
            break;
		case "Cancel":
			SoundController.Instance.playSoundFromName("Click");
			reviveUI.SetActive(false);
			GameoverUI.SetActive(true);
			_static.GameoverUI.GetComponent<UIQuestOver>().ShowResult();
			break;
        case "CancleGoiY":
            SoundController.Instance.playSoundFromName("Click");
            GoiYMua.SetActive(false);
            GameoverUI.SetActive(true);
            _static.GameoverUI.GetComponent<UIQuestOver>().ShowResult();
            break;
        case "Endless":
			// The Endless flag persists in PlayerPrefs, where ButtonEndless reads it to swap its
			// sprite.
			PlayerPrefs.SetInt("Endless", 1);
            SoundController.Instance.playSoundFromName("Click");
			LoadingSceneEffect.load.LoadNextScreen("Endless");
            break;
        }
	}

	public void ViewVideoAds()
	{
		{
			// A ready rewarded video is shown and HandleShowResult decides the outcome. Otherwise
			// a full-screen ad is requested, and the player is revived here only if isCloseAd has
			// become true by the time that call returns.
			if (Advertisement.IsReady ()) {
				ShowOptions options = new ShowOptions ();
				options.resultCallback = HandleShowResult;
				Advertisement.Show (zoneId, options);
			}
			else {
				ManageGameAds.control.isCloseAd = false;
				ManageGameAds.control.ShowFullAdsRevive ();
                ManageGameAds.control.HideBanner();
                if (ManageGameAds.control.isCloseAd)
                    RevivePlayerWithAD();

            }
		}
	}

    /// <summary>
    /// Hides the offer, restores the player, resumes time and triggers SonicBlast.
    /// </summary>
    public void RevivePlayerWithAD()
    {
        //  Tắt nút hồi sinh đi
        reviveUI.SetActive(false);
        ObstacleController._static.RevivePlayer();
        completeLevel = false;
        Time.timeScale = 1;
        isRevive = false;

        SonicBlast.Static.Activate();
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished video revives the player; a skipped or failed one just logs, and the
            // countdown keeps running.
            case ShowResult.Finished:
				//  Tắt nút hồi sinh đi
				reviveUI.SetActive(false);
                ObstacleController._static.RevivePlayer();
                completeLevel = false;
                Time.timeScale = 1;
                isRevive = false;

                SonicBlast.Static.Activate();
                break;
			case ShowResult.Skipped:
				Debug.LogWarning ("Video was skipped.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("Video failed to show.");
				break;
		}
	}

	public void BuyCharactor()
	{
		// Deaths persist in PlayerPrefs; a missing key starts from count. Once past 15, GoiYMua,
		// when set, shows and the counter resets instead of ending the game.
		PlayerPrefs.SetFloat("CountDie", PlayerPrefs.GetFloat("CountDie", count ) + 1);
		// On the first death with no stored key and count 0, this stores 1 and reads back 1.
		count = PlayerPrefs.GetFloat ("CountDie", count);
        if (count > 15 && GoiYMua != null)
        {
            GoiYMua.SetActive(true);
            PlayerPrefs.DeleteKey("CountDie");
        } else
        {
            // Otherwise the run ends: health is zeroed, results are shown, scoring freezes, both
            // controllers are flagged as finished and the music stops.
            PlayerController.health = 0;
            GameoverUI.SetActive(true);
            GameoverUI.GetComponent<UIQuestOver>().ShowResult();
            completeLevel = true;
            ObstacleController._static.completeGame = true;
            PlayerController.Static.endGame = true;
            SoundController.Instance.StopGame();
        }

    }

}
