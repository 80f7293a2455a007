using UnityEngine;

/// <summary>
/// The menu's choices, on the Menu scene's object "MenuManager": the mode, the level, the auto levels,
/// the tutorial and the sound.
/// </summary>
public class MenuInputs : MonoBehaviour {

	public GameObject MainPanel;
	public GameObject LevelPanel;

	void Start () {
		// A game over leaves time halted; the menu runs again.
		Time.timeScale = 1;
		// Back from a level, the level selection opens at once.
		if (PlayerPrefs.GetInt ("FromMenu") > 0) {
			OpenLevels ();
		}
	}

	/// <summary>
	/// 0 the normal game, 1 time attack, 2 colour mode, 3 hotseat.
	/// </summary>
	public void OnModeClick (int mode) {
		PlayerPrefs.SetInt ("TimeAttack", mode == 1 ? 1 : 0);
		PlayerPrefs.SetInt ("isColorMode", mode == 2 ? 1 : 0);
		PlayerPrefs.SetInt ("isHotseat", mode == 3 ? 1 : 0);
		OpenLevels ();
	}

	/// <summary>
	/// Levels 1-6 are played on grid 1, 7-12 on grid 2, 13-18 on grid 3 and 19-24 on grid 4.
	/// </summary>
	public void OnLevelClick (int level) {
		PlayerPrefs.SetInt ("Levels", level);
		PlayerPrefs.SetInt ("CurrentLevel", (level - 1) / 6 + 1);
		if (PlayerPrefs.GetInt ("isHotseat") > 0) {
			Application.LoadLevel ("Hotseat");
		} else {
			Application.LoadLevel ("Level" + level);
		}
	}

	public void OnAutoClick () {
		PlayerPrefs.SetInt ("AutoLevels", 1);
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		PlayerPrefs.SetInt ("Levels", 1);
		Application.LoadLevel ("Level1_1");
	}

	public void OnTutorialClick () {
		Application.LoadLevel ("Tutorial2");
	}

	public void OnSoundClick () {
		PlayerPrefs.SetInt ("Sound", PlayerPrefs.GetInt ("Sound") > 0 ? 0 : 1);
	}

	/// <summary>
	/// Told by DemoMenuManager that a pop-up has closed.
	/// </summary>
	public void SubMenuOpenNClose () {
		MainPanel.SetActive (true);
	}

	// The panel is opened afresh so that LevelSelection shows the chosen mode's records.
	void OpenLevels () {
		MainPanel.SetActive (false);
		LevelPanel.SetActive (false);
		LevelPanel.SetActive (true);
	}
}
