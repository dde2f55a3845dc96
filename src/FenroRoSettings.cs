/*
 * Holds app-wide settings with default values, created once on first access to instance. Init
 * reads a bundle id text resource and a tab-separated config table. It takes row index 2 as the
 * column headers and, from index 3 on, finds rows whose Bundle ID column contains that id. It then
 * copies recognised columns from those rows into the matching fields.
 */
using UnityEngine;

public class FenroRoSettings
{
	private static FenroRoSettings _instance;
	public string AdMobUnitID = "YOUR_ADMOB_UNIT_ID";
	public string VungleAppID = "YOUR_VUNGLE_APP_ID";
	public string ChartboostAppID = "YOUR_CHARTBOOST_APP_ID";
	public string ChartboostAppSecret = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public string RateUsText = "";
	public string RateUsUrl = "";
	public string LocalNotificationTitle = "Message from 'Jolly Lapin Jump' ";
	public string LocalNotificationMessage = "We really miss you :'(  Please come back and have fun together.";
	public string SenderId = "YOUR_GCM_SENDER_ID";
	public string RequestTokenUrl = "http://push.example/jolly/push/android/";
	public string Name = "Jolly Lapin Jump";
	public string BundleID = "com.example.jolly";
	public string AppID = "YOUR_APP_ID";
	public string GoogleAnalayticsID = "";
	public string FlurryAnalayticsID = "";
	public string Base64 = "YOUR_LICENSE_PUBLIC_KEY";
	public string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.jolly";
	public static FenroRoSettings instance {
		get {
			// Init runs before the instance is returned, so the first access pays for loading and
			// parsing both resources.
			if (_instance == null) {(_instance = new FenroRoSettings()).Init();}
			return _instance;
		}
	}

	void Init(){
		Debug.Log("Start Init");
		TextAsset bundleAsset = Resources.Load( "Config/BundleId") as TextAsset;
		string bundleId = bundleAsset.text;
		TextAsset configAsset = Resources.Load( "Config/Config") as TextAsset;
		string configText = configAsset.text;
		// Rows 0 and 1 are never read; index 2 holds the column headers.
		string[] lines = configText.Split("\n"[0]);
		string[] columns = lines[2].Split("\t"[0]);
		// Every matching row is applied in turn, so when several rows match, later rows overwrite
		// earlier values.
		for( int lineIndex = 3; lineIndex < lines.Length ; ++lineIndex){
			string line = lines[lineIndex];
			string[] values = line.Split("\t"[0]);
			bool found = false;
			for (int col = 0 ; col < values.Length ; col++ ){
				string column = columns[col];
				string value = values[col];
				// Contains is a substring test, so a bundle id of "com.a" also matches a cell
				// holding "com.a.b".
				if( column.Contains("Bundle ID") && value.Contains(bundleId)){
					found =true;
					break;
				}
			}
			if(found){
				// The else-if chain takes the first matching header, so a header containing two
				// listed names sets only the earlier field. Unlisted headers leave their defaults.
				for (int col = 0; col< values.Length ; col++ ){
					string column = columns[col];
					string value = values[col];
					if( column.Contains("GCM Sender ID")){
						SenderId = value;
						Debug.Log("SenderId : " + SenderId);
					}
					else if(column.Contains("Admob Unit ID")){
						AdMobUnitID = value;
						Debug.Log("AdMobUnitID : " +  AdMobUnitID);
					}
					else if(column.Contains("Chartboost ID")){
						ChartboostAppID = value;
						Debug.Log("ChartboostAppID : " +  ChartboostAppID);
					}
					else if(column.Contains("Chartboost Signature")){
						ChartboostAppSecret = value;
						Debug.Log("ChartboostAppSecret loaded");
					}
					else if(column.Contains("Vungle App ID")){
						VungleAppID = value;
						Debug.Log("VungleAppID : " + VungleAppID);
					}
					else if(column.Contains("Register Push URL")){
						RequestTokenUrl = value;
						Debug.Log("RequestTokenUrl : " + RequestTokenUrl);
					}
					else if(column.Contains("RateUsText")){
						RateUsText = value;
						Debug.Log("RateUsText : " + RateUsText);
					}
					else if(column.Contains("RateUsUrl")){
						RateUsUrl = value;
						Debug.Log("RateUsUrl : " + RateUsUrl);
					}
					else if(column.Contains("LocalNotificationTitle")){
						LocalNotificationTitle = value;
						Debug.Log("LocalNotificationTitle : " + LocalNotificationTitle);

					}
					else if(column.Contains("LocalNotificationMessage")){
						LocalNotificationMessage = value;
						Debug.Log("LocalNotificationMessage : " + LocalNotificationMessage);
					}
					else if(column.Contains("name")){
						Name = value;
						Debug.Log("name : " + Name);
					}
					else if(column.Contains("Bundle ID")){
						BundleID = value;
						Debug.Log("BundleID : " + BundleID);
					}
				}
			}

		}
	}
}
