/*
 * Shows a friend's name and picture when the running score equals that friend's stored score.
 * FB_instan fills the shared friend list, and initfriendpost must run first so the walk starts at
 * the list end. Each _FriendsPost call then moves that index toward the front, and genpost builds
 * the bar and loads the picture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
	
public class FB_BarBeat_point : MonoBehaviour {
	public GameObject Beat_Bar;
	public Transform _postgen;
	public bool _isDeslastobj;
	public float _autoDesTime;
	GameObject friendsposts;

	bool isCanPostfriends;
	int Scount;
	public void initfriendpost(){
		Scount=FB_instan._fbDatalist.Count;
		if(Scount!=0)
		{
			isCanPostfriends=true;
		}
	}
	/// <summary>
	/// Walks the list as if it were ordered from high to low. With scores 50 down to 6, 3 and
	/// Scount 10: point 3 passes index 9 and posts it, point 4 stops because 6 &gt; 4, and point 6
	/// posts index 8.
	/// </summary>
	public void _FriendsPost(int point){

		if(isCanPostfriends)
		{
			bool loop=true;
			while (loop) {
				if(FB_instan._fbDatalist[Scount-1].score >point)
				{
					loop = false;
				}
				else{
					Scount--;
					if(FB_instan._fbDatalist[Scount].score==point)
					{
						loop = false;
						if(FB_instan._fbDatalist[Scount].id!=FB.UserId)
						{
							StartCoroutine(genpost(Scount));
						}
					}
					if(Scount==0)
					{
						loop=false;
						isCanPostfriends=false;
					}
				}
			}
		}
	}

	IEnumerator genpost(int index){ 
		
		if(_isDeslastobj && friendsposts!=null)
		{
			Destroy(friendsposts);
		}
		friendsposts = Instantiate(Beat_Bar,_postgen.position,Beat_Bar.transform.rotation) as GameObject;
		friendsposts.transform.parent = _postgen;
		friendsposts.transform.localScale=Vector3.one;
		friendsposts.transform.localPosition=Vector3.zero;
		if( _autoDesTime>0){
					Destroy(friendsposts, _autoDesTime);
				}
		friendsposts.transform.GetChild(0).gameObject.GetComponent<UILabel>().text=FB_instan._fbDatalist[index].name;
		string url =FB_instan._fbDatalist[index].image_profile;
		// Held locally because a later genpost may replace friendsposts while this download waits.
		GameObject post = friendsposts;
		WWW www = new WWW (url);
		yield return www;
		// stop in case we left this level
		if(post!=null && www.error==null)
		{
			post.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = www.texture;
		}
	}
}
