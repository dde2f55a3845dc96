/*
 * Lazily creates one analytics component that starts a Google Analytics session and a Flurry
 * session with IDs from shared settings, and ends the Flurry session when the component is
 * destroyed.
 */
using UnityEngine;

public class Analytics : MonoBehaviour {
	private static Analytics _instance;

	void Start () {

	}

	void OnDestroy () {
		FlurryAgent.Instance.onEndSession();
	}

	/// <summary>
	/// Unlike Advertising, the object is not kept across scene loads.
	/// </summary>
	public static Analytics instance {
		get {
			if(_instance == null) {
				GameObject go = new GameObject();
				_instance = go.AddComponent<Analytics>();
				_instance.Init();
			}
			return _instance;
		}
	}

	void Init () {
		GoogleAnalyticsV3.instance.IOSTrackingCode = FenroRoSettings.instance.GoogleAnalayticsID;
		GoogleAnalyticsV3.instance.StartSession();
		FlurryAgent.Instance.onStartSession(FenroRoSettings.instance.FlurryAnalayticsID);
	}
	
	void Update () {
	}

	void logEvent (string eventCategory, string eventAction, string eventLabel, long value) {

		// Flurry gets the four parts joined without separators, e.g. "Game", "Start", "Level", 3
		// becomes "GameStartLevel3".
		FlurryAgent.Instance.logEvent(eventCategory + eventAction + eventLabel + value.ToString());
		GoogleAnalyticsV3.instance.LogEvent (eventCategory, eventAction, eventLabel, value);
	}
}
