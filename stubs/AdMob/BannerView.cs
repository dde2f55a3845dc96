// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): a banner that loads on a later frame and
// prints its state when it loads, shows or hides.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);
		readonly int width, height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString ()
		{
			return width + "x" + height;
		}
	}

	public class AdRequest
	{
		internal List<string> testDevices;

		public class Builder
		{
			List<string> testDevices = new List<string> ();

			public Builder AddTestDevice (string id)
			{
				testDevices.Add (id);
				return this;
			}

			public AdRequest Build ()
			{
				return new AdRequest { testDevices = testDevices };
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class BannerView
	{
		readonly string unitId;
		readonly AdSize size;
		readonly AdPosition position;
		bool loaded, shown;

		public BannerView (string unitId, AdSize size, AdPosition position)
		{
			this.unitId = unitId;
			this.size = size;
			this.position = position;
		}

		/// <summary>
		/// This stub always reports the banner as loaded on a later frame and raises no load or
		/// failure event, whereas the plug-in's BannerView reports its result through events.
		/// </summary>
		public void LoadAd (AdRequest request)
		{
			Engine.Later (() => {
				loaded = true;
				Print ();
			});
		}

		public void Show ()
		{
			shown = true;
			Print ();
		}

		public void Hide ()
		{
			shown = false;
			Print ();
		}

		void Print ()
		{
			Debug.Log ("AdMob banner " + unitId + " " + size + " at " + position + ": " + (loaded ? "loaded" : "loading") + ", " + (shown ? "shown" : "hidden"));
		}
	}
}
