// Stand-in for the Vungle video-ad plug-in: after init an ad is cached on a later frame; playing it
// raises started, viewed and ended over later frames, then the next ad is cached.
using System;
using UnityEngine;

public static class Vungle
{
	const double AdSeconds = 15;
	public static Action onAdStartedEvent, onAdEndedEvent, onCachedAdAvailableEvent;
	public static Action<double, double> onAdViewedEvent;
	static bool available;

	public static void init (string androidAppId, string iosAppId)
	{
		Engine.Later (Cache);
	}

	static void Cache ()
	{
		available = true;
		onCachedAdAvailableEvent?.Invoke ();
	}

	public static bool isAdvertAvailable ()
	{
		return available;
	}

	public static void playAd (bool incentivized, string user)
	{
		if (!available) {
			return;
		}
		available = false;
		Debug.Log ("Vungle: a " + AdSeconds + " s video ad plays" + (incentivized ? " (rewarded)" : ""));
		Engine.Later (() => {
			onAdStartedEvent?.Invoke ();
			Engine.Later (() => {
				onAdViewedEvent?.Invoke (AdSeconds, AdSeconds);
				onAdEndedEvent?.Invoke ();
				Engine.Later (Cache);
			});
		});
	}
}

public static class VungleAndroid
{
	public static void onPause ()
	{
	}

	public static void onResume ()
	{
	}
}
