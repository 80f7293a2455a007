using UnityEngine;

/// <summary>
/// Hotseat: RED (turn 0, "ACurrentIndex") and WHITE (turn 1, "PCurrentIndex") share the device. Only
/// the piece whose turn it is has its HotseatPlayerMovement enabled.
/// </summary>
public class HotseatManager : MonoBehaviour {

	public int turn;
	public bool isSwipedOnce;
	// canMove is true while a plane tagged "Plane" turns; the pieces take no step then.
	public bool canMove;
	public bool isTutOver;
	public bool isGameStarted;

	// RED's piece first, then WHITE's, and the tiles they start on.
	public HotseatPlayerMovement[] Pieces;
	public int[] StartIndex;

	void Start () {
		PlayerPrefs.SetInt ("ACurrentIndex", StartIndex [0]);
		PlayerPrefs.SetInt ("PCurrentIndex", StartIndex [1]);
		Pieces [1].enabled = false;
		// There is no hotseat tutorial, so the game starts at once.
		isTutOver = true;
		isGameStarted = true;
	}

	void Update () {
		canMove = GameObject.FindWithTag ("Plane") != null;
		if (canMove)
			isSwipedOnce = true;
	}

	public void SwitchTurn () {
		Pieces [turn].enabled = false;
		turn = 1 - turn;
		isSwipedOnce = false;
		Pieces [turn].enabled = true;
	}
}
