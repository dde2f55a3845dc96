/*
 * Steps through the _TipImages textures, hiding the token display through manager.mg.UI._TokenShow
 * while open and showing it again on close.
 */
using UnityEngine;

public class _TutorialPage : MonoBehaviour {
	
	public UIButton _uibtm_close;
	public UIButton _uibtm_next;
	public UITexture _uiImage_;
	public Texture[] _TipImages;
	private int count = 0;
	public void init() {
		manager.mg.UI._TokenShow(false);
		_uiImage_.mainTexture = _TipImages[0];
	}
	
	public void NextTutorial() {
		// Wraps to the first image after the last; with three images, for example, count goes 1,
		// 2, 0.
		count++;
		
		if (count >= _TipImages.Length) {
			count = 0;
		}
		_uiImage_.mainTexture = _TipImages[count];
	}
	
	public void CloseTutorial() {
		btm_click.bc.Btm_onCloseTutorial();
		manager.mg.UI._TokenShow(true);
	}
	
	
	
}
