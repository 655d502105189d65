/*
 * Each time the object is enabled, it saves the current run score as the highscore if it is
 * larger, then shows the stored highscore rounded and zero-padded to four digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScore : MonoBehaviour
{
	private void OnEnable()
	{
		StoreHighscore(UI_InGame.score);

		GetComponent<Text>().text = Mathf.RoundToInt(PlayerPrefs.GetFloat("highscore",0)).ToString().PadLeft(4, '0');
	}

	void StoreHighscore(float newHighscore)
	{
		float scorePrev = PlayerPrefs.GetFloat("highscore", 0);
		if (newHighscore > scorePrev)
			PlayerPrefs.SetFloat("highscore", newHighscore);
	}
}
