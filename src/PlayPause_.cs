/*
 * Fires onExit when the application is paused and onEnter when it resumes, logging each change.
 */
using UnityEngine;

public class PlayPause_ : MonoBehaviour {
	public EventDelegate onExit;
	public EventDelegate onEnter;
	
	void OnApplicationPause(bool pauseStatus) {
		
		if (pauseStatus==true)
		{
			Debug.Log("OnApplicationPause:EXIT");
			onExit.Execute();
		}
		
		if (pauseStatus==false)
		{
			Debug.Log("OnApplicationPause:ENTER");
			onEnter.Execute();
		}
	}
}
