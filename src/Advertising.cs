/*
 * Lazily creates one persistent ad manager that configures Chartboost and Vungle from shared
 * settings, shows and hides an AdMob banner, and turns SDK callbacks into three static events
 * tagged with the ad network. The first read of the instance property runs Init, which subscribes
 * every SDK handler. The Chartboost show methods call SDK statics directly and never read that
 * property, so the callbacks that act on their waiting flags only run once something else has
 * created the instance. A show request that finds no cached ad sets a static flag and asks the SDK
 * to cache; the cache callback shows the ad only if that flag is still set.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;
using System;


public class Advertising : MonoBehaviour {
	public GameObject chartBoostObject;
	private static Advertising _instance;

	#region Callbacks
	public static event Action<AdvertisingType> didComplete;
	public static event Action<AdvertisingType> didFailToLoad;
	public static event Action<AdvertisingType> didClose;
	#endregion

	/// <summary>
	/// On first access this builds a new GameObject, attaches the component, keeps it alive across
	/// scene loads and runs Init once; later reads return the same component.
	/// </summary>
	public static Advertising instance {
		get {
			if(_instance == null) {
				GameObject go = new GameObject();
				_instance = go.AddComponent<Advertising>();
				DontDestroyOnLoad(go);
				_instance.Init();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Both branches return the lazily created property value, so calling this has the same effect
	/// as reading instance.
	/// </summary>
	public static Advertising Instance () {
		if(instance == null) {
			return Advertising.instance;
		}
		return instance;
	}

	/// <summary>
	/// Created on the first ShowAdmob call and reused afterwards, including after HideAdmob.
	/// </summary>
	public BannerView bannerView;

	void Init () {


		Debug.Log("Init");

		// The same app ID and secret from settings are applied to both the Android and the iOS
		// configuration.
		ChartboostSDK.CBSettings.Instance.SetAndroidAppId(FenroRoSettings.instance.ChartboostAppID);
		ChartboostSDK.CBSettings.Instance.SetAndroidAppSecret(FenroRoSettings.instance.ChartboostAppSecret);
		ChartboostSDK.CBSettings.Instance.SetIOSAppId(FenroRoSettings.instance.ChartboostAppID);
		ChartboostSDK.CBSettings.Instance.SetIOSAppSecret(FenroRoSettings.instance.ChartboostAppSecret);

		// Loads the Chartboost prefab from a Resources folder and keeps one instantiated copy in
		// chartBoostObject.
		GameObject chartboostPrefab = Resources.Load("Chartboost/Chartboost") as GameObject;
		chartBoostObject = Instantiate(chartboostPrefab) as GameObject;
		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		
		ChartboostSDK.Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps += didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
		ChartboostSDK.Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;

		// The Vungle app ID from settings is passed for both parameters.
		Vungle.init( FenroRoSettings.instance.VungleAppID, FenroRoSettings.instance.VungleAppID );
		
		Vungle.onAdStartedEvent += onAdStartEvent;
		Vungle.onAdEndedEvent += onAdEndEvent;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
		Vungle.onAdViewedEvent += onVideoViewEvent;
	}

	/// <summary>
	/// Forwards Unity's pause and resume to VungleAndroid.
	/// </summary>
	void OnApplicationPause (bool pause) {
		if (pause) {
			VungleAndroid.onPause ();
		}
		else {
			VungleAndroid.onResume ();
		}
	}

	/// <summary>
	/// Orientation and position are only used when the banner is first built: Horizontal gives
	/// AdSize.Banner and any other value gives a 480 by 32 size. Position is cast to AdMob's
	/// AdPosition by its numeric value. Later calls ignore both arguments and only re-show the
	/// existing banner.
	/// </summary>
	public static void ShowAdmob (AdOrientation orientation, AdmobPosition position) {
		if(instance.bannerView == null) {

			instance.bannerView = new BannerView(FenroRoSettings.instance.AdMobUnitID,
			                            (int)orientation == (int)AdOrientation.Horizontal ? AdSize.Banner : new AdSize(480, 32),
			                            (GoogleMobileAds.Api.AdPosition)position);

			// Create an ad request.
			AdRequest request = new AdRequest.Builder()
				.AddTestDevice ("TEST_DEVICE_ID")
				.Build ();
			
			// Load the banner with the request.
			instance.bannerView.LoadAd(request);
		}

		// Runs both for a freshly built banner and for one that was hidden earlier.
		instance.bannerView.Show();
	}

	/// <summary>
	/// Hides without destroying, so the next ShowAdmob re-shows the same banner without a new
	/// request.
	/// </summary>
	public static void HideAdmob () {
		if(instance.bannerView != null) {
			instance.bannerView.Hide();
		}
	}	

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleAdFailedToLoad Failed to load: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received.");
	}
	
	public void HandleAdClosing(object sender, System.EventArgs args)
	{
		print("HandleAdClosing event received.");
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received.");
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received.");
	}

	/// <summary>
	/// Chartboost Methods 
	/// </summary>

	static bool waitingForShowChartboost = false;
	/// <summary>
	/// These static flags record a show request made while no ad was cached; the cache callbacks
	/// read them, and the cache and failure callbacks reset them.
	/// </summary>
	static bool waitingForShowMyApp = false;
	static bool waitingForShowMoreApp = false;

	/// <summary>
	/// Shows a cached Default interstitial at once; otherwise it marks the request as waiting and
	/// asks for a cache, and didCacheInterstitial shows it when it arrives.
	/// </summary>
	public static void ShowChartboost () {
		Debug.Log ("Advertising : ShowChartboost");
		if(Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) {
			Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		else {
			waitingForShowChartboost = true;
			Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}

	/// <summary>
	/// Same flow as ShowChartboost, but for the Startup location and its own flag.
	/// </summary>
	public static void ShowMyApp () {
		Debug.Log ("Advertising : ShowMyApp");
		if(Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Startup)) {
			Chartboost.showInterstitial(ChartboostSDK.CBLocation.Startup);
		}
		else {
			waitingForShowMyApp = true;
			Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Startup);
		}
	}

	/// <summary>
	/// Same waiting flow for the More Apps page at the Default location.
	/// </summary>
	public static void ShowMoreApp () {
		Debug.Log ("Advertising : ShowMoreApp");
		if(Chartboost.hasMoreApps(ChartboostSDK.CBLocation.Default)) {
			Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
		}
		else {
			waitingForShowMoreApp = true;
			Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
		}
	}

	/// <summary>
	/// A failure at either location raises didFailToLoad and clears both interstitial flags, so a
	/// later cache at either location will not auto-show.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log("ID : " + CBSettings.getIOSAppId());
		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
		if (didFailToLoad != null) {
			didFailToLoad (AdvertisingType.Boostchart);
		}

		waitingForShowChartboost = false;
		waitingForShowMyApp = false;
	}
	
	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
	}
	
	/// <summary>
	/// Closing an interstitial raises didClose with the Chartboost type.
	/// </summary>
	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didCloseInterstitial: " + location);
		if (didClose != null) {
			didClose (AdvertisingType.Boostchart);
		}
	}
	
	/// <summary>
	/// A click on an interstitial is what raises didComplete for Chartboost.
	/// </summary>
	void didClickInterstitial(CBLocation location)
	{
		Debug.Log("didClickInterstitial: " + location);

		if (didComplete != null) {
			didComplete (AdvertisingType.Boostchart);
		}
	}
	
	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);


		// Only the location whose flag is set gets shown, and both flags are then cleared. For
		// example, after ShowMyApp sets the Startup flag, a Default cache arriving first matches
		// neither branch and clears that flag, so the later Startup cache is not shown.
		if (location == CBLocation.Default && waitingForShowChartboost) {
			Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		else if (location == CBLocation.Startup && waitingForShowMyApp) {
			Chartboost.showInterstitial(ChartboostSDK.CBLocation.Startup);
		}

		waitingForShowChartboost = false;
		waitingForShowMyApp = false;
	}
	
	/// <summary>
	/// Returning true lets every interstitial display.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location)
	{
		Debug.Log("shouldDisplayInterstitial: " + location);
		return true;
	}
	
	void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("didDisplayInterstitial: " + location);
	}

	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location));
		// Only the More Apps flag is cleared here; the interstitial flags are left as they are.
		waitingForShowMoreApp = false;
	}
	
	void didDismissMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didDismissMoreApps at location: {0}", location));
	}
	
	void didCloseMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didCloseMoreApps at location: {0}", location));
	}
	
	void didClickMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didClickMoreApps at location: {0}", location));
	}
	
	void didCacheMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didCacheMoreApps at location: {0}", location));

		// Shows the page only if ShowMoreApp is still waiting, then clears the flag either way.
		if (location == CBLocation.Default && waitingForShowMoreApp) {
			Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
		}

		waitingForShowMoreApp = false;
	}
	
	bool shouldDisplayMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("shouldDisplayMoreApps at location: {0}", location));
		return true;
	}
	
	void didDisplayMoreApps(CBLocation location)
	{
		Debug.Log("didDisplayMoreApps: " + location);
	}
	
	void didFailToRecordClick(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));
	}

	/// <summary>
	/// Vungle Methods 
	/// </summary>
	public static void ShowVungle () {
		// When no ad is ready this reports the failure at once and does not ask Vungle to cache.
		if ( Vungle.isAdvertAvailable () ) {
			// Display the ad in a non incentivized mode
			Vungle.playAd( false, string.Empty );
		} 
		else {
			if (didFailToLoad != null) {
				didFailToLoad (AdvertisingType.Vungle);
			}
		}
	}
	
	void onAdStartEvent() {
		Debug.Log("onAdStartEvent");
	}
	
	/// <summary>
	/// Raises didComplete whenever a Vungle ad ends, whatever the watched time.
	/// </summary>
	void onAdEndEvent() {
		Debug.Log("onAdEndEvent");
		if (didComplete != null) {
			didComplete(AdvertisingType.Vungle);
		}
	}
	
	void onCachedAdAvailableEvent() {
		Debug.Log("onCachedAdAvailableEvent");
	}
	
	void onVideoViewEvent(double watched, double total) {
		Debug.Log("onVideoViewEvent, watched time : " + watched.ToString() + " total time : " + total.ToString());
	}

	/// <summary>
	/// Vungle,Chartboost
	/// </summary>
	public static void ShowVungleOrChartBoost () {
		// The Chartboost fallback shows the Default interstitial without checking the cache or
		// setting a waiting flag.
		if ( Vungle.isAdvertAvailable () ) {
			// Display the ad in a non incentivized mode
			Vungle.playAd( false, string.Empty );
		} 
		else {
			Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
}

/// <summary>
/// Carries no data; the constructor discards its Type argument.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute(Type type) {
	}
}
