/*
 * Settings popup that toggles music and sound effects, saves each choice to PlayerPrefs, passes it
 * to SoundController and shows the matching on or off button.
 */
using UnityEngine;

public class SettingUI : BasePopup {
	public GameObject btnMusicOn;
	public GameObject btnMusicOff;
	public GameObject btnFxOn;
	public GameObject btnFxOff;
	public bool isInMainMenu;

	void Start () {
		// A missing key counts as on, so a first run starts with music enabled.
		if (!PlayerPrefs.HasKey("Music") || PlayerPrefs.GetInt("Music") == 1) {
			SetMusicOn(true);
		} else {
			SetMusicOn(false);
		}

		if (!PlayerPrefs.HasKey("Sfx") || PlayerPrefs.GetInt("Sfx") == 1) {
			SetSfxOn(true);
		} else {
			SetSfxOn(false);
		}
	}

	public void SetMusicOn(bool _isOn)
	{
		// The click is requested before the new state is applied, and it also fires on the calls
		// made from Start.
		SoundController.Instance.playSoundFromName("Click");
		if (_isOn) {
			PlayerPrefs.SetInt ("Music", 1);
		} else {
			PlayerPrefs.SetInt ("Music", 0);
		}

		SoundController.Instance.SetOnOffMusic (_isOn);

		btnMusicOn.SetActive (_isOn);
		btnMusicOff.SetActive(!_isOn);
	}

	public void SetSfxOn(bool _isOnSfx)
	{
		SoundController.Instance.playSoundFromName("Click");
		if (_isOnSfx) {
			PlayerPrefs.SetInt ("Sfx", 1);
		} else {
			PlayerPrefs.SetInt ("Sfx", 0);
		}
		SoundController.Instance.SetOnOffSfx (_isOnSfx);

		btnFxOn.SetActive (_isOnSfx);
		btnFxOff.SetActive(!_isOnSfx);
	}

	protected override void OnEnable()
	{
		base.OnEnable ();
	}

	protected override void OnDisable()
	{
		base.OnDisable ();
	}
	public override void OnBackKeyDown(){
		base.OnBackKeyDown();
		// Only when in game does closing also resume play.
		if(!isInMainMenu){
			UI_InGame._static.ClickButton ("Resume");
		}
		gameObject.SetActive(false);
	}
}
