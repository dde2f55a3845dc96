/*
 * Wraps the Facebook login, the score upload and the friend score download behind one scene
 * object. Each request blocks page clicks through OpenPage_.op and hooks its FacebookManager
 * callbacks. The matching callback unblocks clicks and fires the success or failure EventDelegate.
 * Friend scores land in the static _fbDatalist, which FB_BarBeat_point and the start page's
 * friends board read. The static _Logined flag and the fblogin preference carry login state across
 * scenes and launches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class _fbData {
	public string id;
	public string name;
	public int score;
	public string image_profile;
}

public class FB_instan :MonoBehaviour{

	public static FB_instan FB;
	Transform btmLoginFb;
	public bool _isUseFacebook;
	public static playtype _playtype;
	public EventDelegate isLoginFinish;
	public EventDelegate isLoginFill;
	public EventDelegate isUpdateFinish;
	public EventDelegate isUpdateFill;
	public EventDelegate isLoadFriendFinish;
	public EventDelegate isLoadFriendFill;
	/// <summary>
	/// Static, so the list outlives the scene; didGetFriendScores clears and refills it on each
	/// download.
	/// </summary>
	public static List<_fbData>_fbDatalist = new List<_fbData>();
	public static bool _Logined =false;

	public FB_BarBeat_point FBP;
	public bool add_tester;

	void Start (){
		FB=this;
		// On a scene loaded after login, the list from the earlier download is already present, so
		// the score walk can start at once.
		if(_Logined && FBP!=null)
		{
			FBP.initfriendpost();
		}

	}
	/// <summary>
	/// Unhooks every callback so the FacebookManager events don't call into a destroyed object.
	/// </summary>
	void OnDestroy(){
		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		FacebookManager.didFailToUpdateScore -= didFailToUpdateScore;
		FacebookManager.didUpdateScore -= didUpdateScore;
		FacebookManager.didFailToGetFriendScores -= didFailToGetFriendScores;
		FacebookManager.didGetFriendScores -= didGetFriendScores;
	}
	public void init(Transform btmFB){
		this.btmLoginFb = btmFB;	
		
		// didLogin sets fblogin to 1, so later launches fetch friend scores without the login
		// button.
		if(PlayerPrefs.GetInt("fblogin")!=0)
		{
			GetFriendScores();
		}
	}
	
	public void clickLoginGetFriend(){
		FacebookManager.setGamePermission();
		// Removing before adding keeps each handler subscribed once, even when this runs
		// repeatedly.
		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		FacebookManager.didLogin += didLogin;
		FacebookManager.didFailToLogin += didFailToLogin;
		FacebookManager.Login();
	}
	public void debugdataFB(){
	}

	public void UpdateScore (int value){
		if(_Logined)
		{
			// Clicks stay blocked until didUpdateScore or didFailToUpdateScore unblocks them.
			OpenPage_.op.NotClickAll(true);
			FacebookManager.setGamePermission();
			FacebookManager.didFailToUpdateScore -= didFailToUpdateScore;
			FacebookManager.didUpdateScore -= didUpdateScore;
			FacebookManager.didFailToUpdateScore += didFailToUpdateScore;
			FacebookManager.didUpdateScore += didUpdateScore;
			FacebookManager.UpdateScore(value);
		}
	}
	
	public void GetFriendScores (){	
		OpenPage_.op.NotClickAll(true);
		FacebookManager.setGamePermission();		
		FacebookManager.didFailToGetFriendScores -= didFailToGetFriendScores;
		FacebookManager.didGetFriendScores -= didGetFriendScores;
		FacebookManager.didFailToGetFriendScores += didFailToGetFriendScores;
		FacebookManager.didGetFriendScores += didGetFriendScores;
		FacebookManager.GetFriendScores ();
	}
	
	void didLogin (){
		PlayerPrefs.SetInt("fblogin",1);
		Debug.Log ("didLogin");
		_Logined=true;
		if(btmLoginFb!=null)
		{
			btmLoginFb.gameObject.SetActive(false);
		}
		// Friend scores are requested before isLoginFinish fires, so listeners see the login
		// before the list arrives.
		GetFriendScores ();
		
		isLoginFinish.Execute();
	}

	void didFailToLogin (){
		Debug.Log ("didFailToLogin_LoginFacebook");
		btmLoginFb.gameObject.SetActive(true);
		isLoginFill.Execute();
	}

	void didFailToUpdateScore (){
		OpenPage_.op.NotClickAll(false);
		Debug.Log ("didFailToUpdateScore");
		isUpdateFill.Execute();
	}

	void didUpdateScore (){
		OpenPage_.op.NotClickAll(false);
		Debug.Log ("didUpdateScore");
		isUpdateFinish.Execute();
	}

	void didFailToGetFriendScores (){
		OpenPage_.op.NotClickAll(false);
		Debug.Log ("didFailToGetFriendScores");
		isLoadFriendFill.Execute();
	}

	void didGetFriendScores (ArrayList facebookFriends){
		_Logined =true;
		if(btmLoginFb!=null)
		{
			btmLoginFb.gameObject.SetActive(false);
		}

		OpenPage_.op.NotClickAll(false);
		Debug.Log ("didGetFriendScores");
		// The list is rebuilt from scratch, and entries from an earlier download are dropped.
		_fbDatalist.Clear();
		foreach (FacebookFriend f in facebookFriends) {
			Debug.Log ("name : " + f.name );
			Debug.Log ("image : " + f.image_profile);
			Debug.Log ("point : " + f.score);
		
			_fbData data =new _fbData();
			data.name=f.name;
			data.image_profile=f.image_profile;
			data.score=f.score;
			data.id=f.id;
			_fbDatalist.Add(data);
		}

		// Ten fixed entries are appended after the real friends, with ids 0 to 9 and scores
		// falling from 50 to 3.
		if(add_tester)
		{
			testInputTestuser();
		}

		// The friends board is refreshed only when the open page has a _StartPage component.
		if(OpenPage_.op.page !=null && OpenPage_.op.page.GetComponent<_StartPage>()!=null)
		{
		OpenPage_.op.page.GetComponent<_StartPage>().FriendsBoard_.init();
		}

		isLoadFriendFinish.Execute();

   
	}

	void testInputTestuser()
	{
		for( int i =0;i<10 ;i++){
			_fbData fd = new _fbData();
			if(i==0){fd.name="Player One";fd.score=50;}
			if(i==1){fd.name="Game Studio";fd.score=48;}
			if(i==2){fd.name="Player Two";fd.score=38;}
			if(i==3){fd.name="Player Three";fd.score=25;}
			if(i==4){fd.name="Player Four";fd.score=20;}
			if(i==5){fd.name="Player Five";fd.score=20;}
			if(i==6){fd.name="Player Six";fd.score=15;}
			if(i==7){fd.name="Player Seven";fd.score=10;}
			if(i==8){fd.name="Player Eight";fd.score=6;}
			if(i==9){fd.name="Player Nine";fd.score=3;}
			fd.image_profile="https://images.example/profile/p50x50/tester.jpg";
			fd.id=i.ToString();
			_fbDatalist.Add(fd);
		}

	}
}
