/*
 * Pause menu whose resume and home buttons forward to the matching btm_click.bc handlers.
 */
using UnityEngine;

public class _PausePage : MonoBehaviour {

	public UIButton _uibtm_resume;
	public UIButton _uibtm_home;
	// Use this for initialization
	public void init() {
	}
	
	public void _OnResume() {
		btm_click.bc.Btm_onResume();
	}
	public void _OnHome() {
		btm_click.bc.Btm_onHome();
	}
}
