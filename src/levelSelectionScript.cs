/*
 * Locks level buttons from saved unlock strings, and on a click saves the chosen level and loads
 * GamePlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelSelectionScript : MonoBehaviour {

	public static bool backFromGame;
	public Button [] levelButtons;
	void Start () {
		// Index a holds level a + 1, so Level1 is never locked.
		for (int a = 1; a < levelButtons.Length; a++) {
			levelButtons[a].interactable = PlayerPrefs.GetString ("level" + (a + 1) + "Unlocked").Equals ("true");
		}
	}

	public void levelBtnFtn(int level)
	{
		PlayerPrefs.SetInt ("levels", level);
		PlayerPrefs.Save ();
		Application.LoadLevel ("GamePlay");
	}
}
