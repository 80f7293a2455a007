// Stand-in for the Flurry analytics service (FlurryAgent). Nothing is sent anywhere: each call logs what
// it was given.
using UnityEngine;

public class FlurryAgent
{
	public void onStartSession (string apiKey)
	{
		Debug.Log ("Flurry: session started with " + apiKey);
	}

	public void logEvent (string eventId)
	{
		Debug.Log ("Flurry: event " + eventId);
	}

	public void onPageView ()
	{
		Debug.Log ("Flurry: page view");
	}

	public void onEndSession ()
	{
		Debug.Log ("Flurry: session ended");
	}
}
