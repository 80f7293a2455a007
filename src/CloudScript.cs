using UnityEngine;
using System.Collections;

public class CloudScript : MonoBehaviour {
	
	public GameObject cloudColl;

	// Use this for initialization
	void Start () {
		StartCoroutine (HideObject());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// This toggles cloudColl every second and restarts itself, so the loop ends only when the
	/// object is disabled or destroyed.
	/// </summary>
	IEnumerator HideObject(){
		yield return new WaitForSeconds (1);
		if (cloudColl.activeSelf) {
			cloudColl.SetActive (false);
		} 
		else {
			cloudColl.SetActive (true);
		}
		StartCoroutine(HideObject());
	}
}
