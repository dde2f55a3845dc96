	/*
	 * Decides which page opens at scene start and after each death, and when ads, the review
	 * prompt and the reborn offer appear. Start copies the inspector counts into static fields so
	 * that the static DeadEvent and openASDrandom can use them. It then opens the first page once
	 * the frame ends. The static counters and gamestart persist across scene reloads, and the best
	 * score is kept in the TOPPOINT preference.
	 */
	using UnityEngine;
	using System.Collections;
	using System;

public class GameState_ : MonoBehaviour {
	public static bool gamestart;
	public static bool isADS_SP;
	public static bool Onetime =false;
	public int _CountShowRate;
	public int _CountShowAds;
	public int _isChangeRandomAsdEndPer;
	
	public EventDelegate _OnHome;
	public EventDelegate _OnDeadshow;
	public EventDelegate _OnPlay;
	public EventDelegate _OnGetClickAdsOk;

	public static int  Point;
	public static int CountShowRate;
	public static int CountShowAds;
	public static int isChangeRandomAsdEndPer;
	public static EventDelegate OnDeadshow;
	public static int  DeadCount;
	public static int PlayCount;
	void Start()
	{
		isChangeRandomAsdEndPer=_isChangeRandomAsdEndPer;
		OnDeadshow = _OnDeadshow;
		CountShowRate =_CountShowRate;
		CountShowAds=_CountShowAds;
		StartCoroutine (initStartGUI ());
	}
	
	IEnumerator initStartGUI(){
		yield return new WaitForEndOfFrame ();
		gameset.load_gameset();
		// gamestart stays true after the first pass, so later loads of this scene go straight to
		// _OnPlay.
		if (!gamestart) {
			if(PlayerPrefs.GetInt("fristtime")==0)
			{OpenPage_.op.OpenPage(PageType.TechPage);
				PlayerPrefs.SetInt("fristtime",1);
			}
			else{
				OpenPage_.op.OpenPage(PageType.StartPage);
				// Onetime starts false, so the first start page always tries the promo; after
				// that, a 45 in 100 roll re-arms it.
				if(UnityEngine.Random.Range(0,100)<45){Onetime=false;}
				if(!Onetime){
					Debug.Log("Advertising.ShowMyApp!! Call");
					if(PlayerPrefs.GetInt("removeads")==0)
					{
					Advertising.ShowMyApp();
					}
					Onetime=true;
				}
			}
			gamestart = true;
			_OnHome.Execute();
		
		}
		else{
			_OnPlay.Execute();
		}


	}
	public static int getToppoint(){
		int top =PlayerPrefs.GetInt("TOPPOINT");
		Debug.Log("TOP:"+top);
		return top;
	}
	public static bool CheckToppoint(){
		Debug.Log("pointnow:"+Point);
		bool  isnew =false;
		int top =PlayerPrefs.GetInt("TOPPOINT");
		Debug.Log("TOP:"+top);
		if(Point >top)
		{
			top =Point;
			PlayerPrefs.SetInt("TOPPOINT",top);
			isnew =true;
		}
		
		return isnew;
	}
	public static void DeadEvent(int _point){
		Point = _point;
		DeadCount ++;
		PlayCount ++;
		Debug.LogError ("PlayCount"+PlayCount);
		
		bool isOpen=false;
		// With CountShowAds 3 and CountShowRate 5: deaths 1 and 2 open the dead page, death 3
		// shows the ad and resets DeadCount, and death 5 opens the review page and resets
		// PlayCount.
		if (DeadCount >= CountShowAds) {
			if(PlayerPrefs.GetInt("removeads")==0)
			{
			Advertising.ShowChartboost();
			}
			DeadCount=0;
			isOpen=true;
			Debug.Log("ShowChartboost:");
			OpenPage_.op.OpenPage(PageType.DeadPage);
		} 
		// The prompt fires on the first death with no ad page once PlayCount reaches CountShowRate.
		if(!isOpen&& PlayCount >=CountShowRate && PlayerPrefs.GetInt("review")==0){
			PlayCount=0;
			OpenPage_.op.OpenPage(PageType.ReviewPage);
			isOpen=true;
			Debug.Log("review:");
		}
		

		if(!isOpen)
		{
			OpenPage_.op.OpenPage(PageType.DeadPage);
		}
	}
	public static bool openASDrandom(){
		bool openasd=false;
		
		if(UnityEngine.Random.Range(0,100)<isChangeRandomAsdEndPer){
			OpenPage_.op.OpenPage(PageType.RebornPage);
			openasd=true;
		} 
		return openasd;
	}
	public static bool _random(int chagerper){
		bool Per=false;
		// Range(0,100) returns 0 to 99 and the test uses <=, so the chance is chagerper+1 in 100.
		if(UnityEngine.Random.Range(0,100)<=chagerper){
			Per=true;
		} 
		return Per;
	}
	public void _ASD_finish(){
		// The reborn reward fires only when isADS_SP was set, but clicks are unblocked either way.
		if(isADS_SP){
		OpenPage_.op.OpenPage(PageType.RebornPage_Finish);
		_OnGetClickAdsOk.Execute();
			isADS_SP=false;
		}
		OpenPage_.op.NotClickAll(false);
	}
	public void _ASD_cancel(){
		OpenPage_.op.NotClickAll(false);
	}
	public void _ASD_fail(){
		OpenPage_.op.NotClickAll(false);
	}
}
