using UnityEngine;

/// <summary>
/// The manager of a level of levels 1-6 (Level2Manager to Level4Manager serve the later groups). It
/// starts the level's count, tells AutoPlayerMovement whether a plane of cubes is turning, and keeps
/// the time-attack clock.
/// </summary>
public class Level1Manager : MonoBehaviour {

	// canMove is true while a plane tagged "Plane" turns; AutoPlayerMovement takes no step then.
	public bool canMove;
	public AutoPlayerMovement Player;

	private int[] PlayerPos = {3,4,5,6,7};
	private float elapsed;

	void Start () {
		PlayerPrefs.SetInt ("Moves", 0);
		PlayerPrefs.SetInt ("Time", 0);
		PlayerPrefs.SetInt ("CurrentIndex", PlayerPos [PlayerPrefs.GetInt ("CurrentLevel") - 1]);
	}

	void Update () {
		canMove = GameObject.FindWithTag ("Plane") != null;

		// "Time" holds the whole seconds since the level started, until the player reaches the goal.
		if (PlayerPrefs.GetInt ("TimeAttack") > 0 && !Player.hasReached) {
			elapsed += Time.deltaTime;
			PlayerPrefs.SetInt ("Time", (int)elapsed);
		}
	}
}
