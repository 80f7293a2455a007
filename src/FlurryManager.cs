/*
 * Starts an analytics session through FlurryAgent when the scene starts, logs an opening event and
 * a page view two seconds later, and ends the session when the application quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlurryManager : MonoBehaviour {

	private FlurryAgent _FlurryAgent;

	// Use this for initialization
	void Start () {
		_FlurryAgent = new FlurryAgent ();
		_FlurryAgent.onStartSession ("YOUR_FLURRY_API_KEY");

		StartCoroutine (SendEvent ());
	}

	IEnumerator SendEvent(){
		yield return new WaitForSeconds (2);
		_FlurryAgent.logEvent ("Application is opened");
		_FlurryAgent.onPageView ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnApplicationQuit(){
		_FlurryAgent.onEndSession ();
	}
}
