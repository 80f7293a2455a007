using UnityEngine;

/// <summary>
/// The tutorial's hints, Tap1 to Tap5: each shows its own hint and hides the others.
/// </summary>
public class Tutorial2Manager : MonoBehaviour {

	public GameObject[] Taps;

	void Start () {
		ShowTap (0);
	}

	public void EnableTap2 () {
		ShowTap (1);
	}

	public void EnableTap3 () {
		ShowTap (2);
	}

	public void EnableTap4 () {
		ShowTap (3);
	}

	public void EnableTap5 () {
		ShowTap (4);
	}

	void ShowTap (int index) {
		for (int i = 0; i < Taps.Length; i++) {
			Taps [i].SetActive (i == index);
		}
	}
}
