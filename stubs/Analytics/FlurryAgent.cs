// Stand-in for the FlurryAgent analytics plug-in: prints the sessions and events it is told.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent ();

	public void onStartSession (string apiKey)
	{
		Debug.Log ("FlurryAgent: session started, key " + apiKey);
	}

	public void onEndSession ()
	{
		Debug.Log ("FlurryAgent: session ended");
	}

	public void logEvent (string eventName)
	{
		Debug.Log ("FlurryAgent: event " + eventName);
	}
}
