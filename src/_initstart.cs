/*
 * Startup scene controller. On the first Start with playInfoVdo set, it plays a full-screen video
 * chosen by screentype and reloads scene 0 once Vdolifetime seconds have passed. On the pass after
 * that reload, it restores portrait when needed. It then either loads _gotoLevelIndex at once or
 * shows loadingsc_obj, which fades in, until _goto is called.
 */
using UnityEngine;
using System.Collections;

public class _initstart : MonoBehaviour {
	
	public bool isShowClickConfirm;
	public FullScreenMovieScalingMode FullScreenMovieScalingMode_;
	public ScreenOrientation screentype;
	public bool playInfoVdo;
	
	public int _gotoLevelIndex;
	private string Vdo_Path = "";
	/// <summary>
	/// Static, so the value survives the reload of scene 0 and the video plays only once.
	/// </summary>
	public static bool _start = false;
	
	public GameObject loadingsc_obj;
	public GameObject loadingsc_mark;
	private bool _startRotate = false;
	
	private bool isPlayVdo;
	private float setRuntimeVdo;
	
	public float Vdolifetime;
	
	private float runtime = 0;
	
	private float runtimeZoom;
	private float runtimeZoomMax;
	
	// Use this for initialization
	void Start () {

		if (playInfoVdo == true) {
			if (_start == false) {
				if (screentype == ScreenOrientation.Portrait) {
					Vdo_Path = "vdo_P.mp4";
					// The portrait video plays in landscape; orientation goes back to portrait on
					// the reloaded pass.
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				} else {
					Vdo_Path = "vdo_L.mp4";
				}
				Handheld.PlayFullScreenMovie(Vdo_Path, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode_);
				_start = true;
				isPlayVdo = true;
			} else {
				if (screentype == ScreenOrientation.Portrait) {
					Screen.orientation = ScreenOrientation.Portrait;
					
					runtimeZoomMax = 1.5f;
				}
				
				if (isShowClickConfirm == false) {
					_goto();
				} else {
					if (loadingsc_obj != null) {
						loadingsc_obj.SetActive(true);
					}  
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isPlayVdo == true) {
			if (setRuntimeVdo < Vdolifetime) {
				setRuntimeVdo+=Time.deltaTime;
			} else {
				Application.LoadLevel(0);
				isPlayVdo = false;
			}
		}
		
		if (loadingsc_obj != null && loadingsc_obj.activeSelf == true) {
			
			// runtimeZoomMax stays 0 unless screentype is portrait, so in landscape the fade
			// starts on the first frame, while in portrait it waits 1.5 seconds.
			if (runtimeZoom < runtimeZoomMax) {
				runtimeZoom+=Time.deltaTime;
			} else {
				_startRotate = true;
			}
			
			if (_startRotate == true) {
				// Alpha follows runtime, so the panel fades in over about one second.
				if (runtime < 1) {
					runtime = runtime + Time.deltaTime;
	
					loadingsc_obj.GetComponent<UIPanel>().alpha = runtime;
				}
			}
		}
	}
	
	public void _goto () {
			StartCoroutine(GotoPlay());
	}
	
	IEnumerator GotoPlay()
    {
		
		if (loadingsc_mark != null) {
			loadingsc_mark.SetActive(true);
		}
		
        AsyncOperation async = Application.LoadLevelAsync(_gotoLevelIndex);
        yield return async;
        Debug.Log("Loading complete");
    }
	
}
