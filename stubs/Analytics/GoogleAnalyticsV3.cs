// Stand-in for the GoogleAnalyticsV3 plug-in: prints the session and events it is told.
using UnityEngine;

public class GoogleAnalyticsV3
{
	public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3 ();
	public string IOSTrackingCode;

	public void StartSession ()
	{
		Debug.Log ("GoogleAnalyticsV3: session started, tracking code " + IOSTrackingCode);
	}

	public void LogEvent (string category, string action, string label, long value)
	{
		Debug.Log ("GoogleAnalyticsV3: event " + category + " / " + action + " / " + label + " / " + value);
	}
}
