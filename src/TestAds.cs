/*
 * Demo scene component that exercises the advertising, Facebook, notification, rating, tweet and
 * Android store wrappers from on-screen buttons, showing each callback's name in a TextMesh. Start
 * subscribes to the wrapper events, schedules local notifications, registers for push and loads
 * the Android store. OnDestroy removes the same static handlers, because static events would
 * otherwise keep referring to this component after it is destroyed.
 */
using UnityEngine;

public class TestAds : MonoBehaviour
{
	public TextMesh textMesh;

	// Use this for initialization
	void Start () 
	{
		Advertising.Instance ();
		Advertising.didComplete += this.didComplete;
		Advertising.didFailToLoad += this.didFailToLoad;
		Advertising.didClose += this.didClose;

		FacebookManager.didLogin += didLogin;
		FacebookManager.didFailToLogin += didFailToLogin;
		FacebookManager.didShare += didShare;
		FacebookManager.didFailToShare += didFailToShare;

		NotificationManager.AutoScheduleLocalNotification ();
		NotificationManager.SetupPushNotification ();

		InAppPurchaseAndroidManager.instance.LoadStore(LoadStoreSuccessCallback, LoadStoreFailedCallback);       


	}
	
	/// <summary>
	/// Also removes the RateUs handlers, which only the RateUs button adds. Removing a handler that
	/// was never added does nothing.
	/// </summary>
	void OnDestroy ()
	{
		Advertising.didComplete -= this.didComplete;
		Advertising.didFailToLoad -= this.didFailToLoad;
		Advertising.didClose -= this.didClose;

		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		FacebookManager.didShare -= didShare;
		FacebookManager.didFailToShare -= didFailToShare;
		RateUs.didRate -= didRate;
		RateUs.didCancel -= didCancel;
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnGUI()
	{
		// Make everything on screen bigger.
		GUI.matrix = Matrix4x4.Scale(new Vector3(5f, 5f, 5f));

		if (GUILayout.Button ("Show Chartboost"))
		{
			Advertising.ShowChartboost ();
		}

		if (GUILayout.Button ("Show Chartboost My App"))
		{
			Advertising.ShowMyApp ();
		}


		if (GUILayout.Button ("Show Vungle"))
		{
			Advertising.ShowVungle ();
		}

		if (GUILayout.Button ("Show Vungle Or Chartboost"))
		{
			Advertising.ShowVungleOrChartBoost ();
		}

		if (GUILayout.Button ("Show Admob"))
		{
		}

		if (GUILayout.Button ("Facebook Login"))
		{
			// Clears the scope string, so FB.Login is called with an empty permission list.
			FacebookManager.permission = string.Empty;
			FacebookManager.Login ();
		}

		if (GUILayout.Button ("Facebook Share"))
		{
			FacebookManager.linkCaption = "My Score " ;
			FacebookManager.picture = "http://www.itallnews.com/wp-content/uploads/2012/02/dogdiri-Logo.jpg";
			FacebookManager.linkName = "Checkout my Friend Dogdiri!";
			// The link carries the logged-in user's ID as the challenge_brag query value, or guest
			// when no session exists.
			FacebookManager.link = "http://apps.facebook.com/" + FB.AppId  + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest");
			FacebookManager.Share ();
		}

		if (GUILayout.Button ("Tweet"))
		{
			TwitterManager.Tweet("Test Message");
		}

		if(GUILayout.Button("RateUs"))
		{
			// Removing before adding keeps exactly one copy of each handler however often the
			// button is pressed. Removing an absent handler does nothing.
			RateUs.didRate -= didRate;
			RateUs.didCancel -= didCancel;
			RateUs.didRate += didRate;
			RateUs.didCancel += didCancel;
			RateUs.Show (); 
		}

		if(GUILayout.Button("LocalNotification"))
		{
			// Schedules a single test notification 30 seconds ahead, alongside the ones scheduled
			// in Start.
			NotificationManager.ScheduleLocalNotification ("Tewst Title", "Message Notification", 30);
		}
	}

	void didComplete(AdvertisingType type)
	{
		textMesh.text = "didComplete : " + type;
	}

	void didFailToLoad(AdvertisingType type)
	{
		textMesh.text = "didFailToLoad : " + type;
	}

	void didClose(AdvertisingType type)
	{
		textMesh.text = "didClose : " + type;
	}

	void didLogin()
	{
		textMesh.text = "didLogin" ;
	}

	void didFailToLogin()
	{
		textMesh.text = "didFailToLogin" ;
	}

	void didShare()
	{
		textMesh.text = "didShare" ;
	}

	void didFailToShare()
	{
		textMesh.text = "didFailToShare" ;
	}

	void didRate()
	{
		textMesh.text = "didRate";
	}

	void didCancel()
	{
		textMesh.text = "didCancel";
	}

	/// <summary>
	/// Logs the title of each product the iOS plugin holds.
	/// </summary>
	void LoadStoreSuccessCallback ()
	{
		textMesh.text = "LoadStoreSuccessCallback";
		foreach (IOSProductTemplate product in IOSInAppPurchaseManager.instance.products) {
			Debug.Log("Product Title : " + product.title);
		}
	}
	void LoadStoreFailedCallback ()
	{
		textMesh.text = "LoadStoreFailedCallback";
	}

	void TransactionSuccessCallback (GooglePurchaseTemplate purchase)
	{
		
	}

	void TransactionFailedCallback (GooglePurchaseTemplate purchase)
	{
		
	}


}
