// Stand-in for the Chartboost SDK: settings, locations, and interstitials and more-apps pages that are cached,
// shown and closed by the viewer over later frames; ships the Chartboost/Chartboost prefab for Resources.Load.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBSettings
	{
		public static readonly CBSettings Instance = new CBSettings ();
		internal string androidAppId, androidAppSecret, iosAppId, iosAppSecret;

		public void SetAndroidAppId (string id)
		{
			androidAppId = id;
		}

		public void SetAndroidAppSecret (string secret)
		{
			androidAppSecret = secret;
		}

		public void SetIOSAppId (string id)
		{
			iosAppId = id;
		}

		public void SetIOSAppSecret (string secret)
		{
			iosAppSecret = secret;
		}

		public static string getIOSAppId ()
		{
			return Instance.iosAppId;
		}
	}

	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ("Default");
		public static readonly CBLocation Startup = new CBLocation ("Startup");
		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		NoAdFound
	}

	public static class Chartboost
	{
		public static Action<CBLocation> didCacheInterstitial, didDisplayInterstitial, didDismissInterstitial, didCloseInterstitial, didClickInterstitial;
		public static Func<CBLocation, bool> shouldDisplayInterstitial;
		public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static Action<CBLocation> didCacheMoreApps, didDisplayMoreApps, didDismissMoreApps, didCloseMoreApps, didClickMoreApps;
		public static Func<CBLocation, bool> shouldDisplayMoreApps;
		public static Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
		static HashSet<CBLocation> interstitials = new HashSet<CBLocation> ();
		static HashSet<CBLocation> moreApps = new HashSet<CBLocation> ();

		[ModuleInitializer]
		internal static void ShipPrefab ()
		{
			Resources.Ship ("Chartboost/Chartboost", () => {
				GameObject prefab = new GameObject ("Chartboost");
				Engine.MarkPrefab (prefab);
				return prefab;
			});
		}

		public static bool hasInterstitial (CBLocation location)
		{
			return interstitials.Contains (location);
		}

		public static void cacheInterstitial (CBLocation location)
		{
			// Caching always succeeds one frame later here, where the real SDK downloads an ad and
			// may report a failure to load instead.
			Engine.Later (() => {
				interstitials.Add (location);
				didCacheInterstitial?.Invoke (location);
			});
		}

		public static void showInterstitial (CBLocation location)
		{
			Show (false, location);
		}

		public static bool hasMoreApps (CBLocation location)
		{
			return moreApps.Contains (location);
		}

		public static void cacheMoreApps (CBLocation location)
		{
			Engine.Later (() => {
				moreApps.Add (location);
				didCacheMoreApps?.Invoke (location);
			});
		}

		public static void showMoreApps (CBLocation location)
		{
			Show (true, location);
		}

		static void Show (bool more, CBLocation location)
		{
			HashSet<CBLocation> cached = more ? moreApps : interstitials;
			if (!cached.Contains (location)) {
				Engine.Later (() => (more ? didFailToLoadMoreApps : didFailToLoadInterstitial)?.Invoke (location, CBImpressionError.NoAdFound));
				return;
			}
			Func<CBLocation, bool> should = more ? shouldDisplayMoreApps : shouldDisplayInterstitial;
			if (should != null && !should (location)) {
				return;
			}
			cached.Remove (location);
			Debug.Log ("Chartboost: " + (more ? "more apps page" : "interstitial") + " displayed at " + location);
			(more ? didDisplayMoreApps : didDisplayInterstitial)?.Invoke (location);
			// The ad dismisses and closes itself one and two frames after display, where the real
			// SDK waits for the user to close or click it.
			Engine.Later (() => {
				(more ? didDismissMoreApps : didDismissInterstitial)?.Invoke (location);
				Engine.Later (() => (more ? didCloseMoreApps : didCloseInterstitial)?.Invoke (location));
			});
		}
	}
}
