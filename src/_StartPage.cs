/*
 * Main menu page. init hands the music and effects button textures to Sound_.sound and calls
 * SetSound, shows the top score, and writes the removeads and allchar flags into a debug label. It
 * then either gives the login button's transform to FB_instan.FB or hides the button when that
 * object is null. The menu button toggles between the swipe menu and the friends board; the other
 * buttons forward to btm_click.bc.
 */
using UnityEngine;

public class _StartPage : MonoBehaviour {
	public UITexture _Logo;
	public UILabel _uilabelBestPoint;
	public UILabel _uilabelHeader;
	public UIButton _uibtm_start;
	public UIButton _uibtm_more;
	public UIButton _uibtm_bgm;
	public UIButton _uibtm_sfx;
	public UIButton _uibtm_menu;
	public UIButton _uibtm_shop;
	public UIButton _uibtm_tutorial;
	public UILabel _uiLabelDebug;
	public UIButton _uibtm_FACEBOOKLOGIN;
	
	public _FriendsBoard FriendsBoard_;
	
	//MenuObject
	public GameObject _objMenuPage;
	public UITexture _objMenuBtm;
	public Texture[]  _objMenuBtmImage;
	
	// Use this for initialization
	public void init() {
		Sound_.sound.btmBgm_ = _uibtm_bgm.GetComponent<UITexture>();
		Sound_.sound.btmSfx_ = _uibtm_sfx.GetComponent<UITexture>();
		Sound_.sound.SetSound();
		
		string debugText = "";
		
		_uilabelBestPoint.text = GameState_.getToppoint().ToString("#,##0");
		
		debugText = debugText + "removeads : "+PlayerPrefs.GetInt("removeads").ToString() + "\n";
		// Flags read as 0 when never set, so before any purchase the label shows removeads : 0.
		debugText = debugText + "allchar : "+PlayerPrefs.GetInt("allchar").ToString();
		
		_uiLabelDebug.text = debugText;
		
		if (FB_instan.FB != null) {
			FB_instan.FB.init(_uibtm_FACEBOOKLOGIN.gameObject.transform);
		} else {
			_uibtm_FACEBOOKLOGIN.gameObject.SetActive(false);
		}  
	}
	
	public void _OnPlay() {
		btm_click.bc.Btm_onPlay();
	}
	
	public void _OnFacebookLogin() {
		if (FB_instan.FB != null) {
			FB_instan.FB.clickLoginGetFriend();
		}  
	}
	
	public void _OnMore() {
		btm_click.bc.Btm_onMore();
	}
	
	public void _OnSfx() {
		btm_click.bc.Btm_onSFXset();
	}
	
	public void _OnBgm() {
		btm_click.bc.Btm_onBGMset();
	}
	
	public void _OnTutorial() {
		btm_click.bc.Btm_onOpenTutorial();
	}
	
	public void _OnMenu() {
		btm_click.bc.Btm_onMenu();
	}
	
	public void _OnMenuGrand() {
		// Does nothing when no menu object is assigned; otherwise it flips the menu based on its
		// current active state.
		if(_objMenuPage != null){	
			if(_objMenuPage.activeSelf){
				openSwipMenu(false);
			} else {
				openSwipMenu(true);
			}
		}
	}
	/// <summary>
	/// The menu and the friends board are never shown together. _objMenuBtmImage needs at least two
	/// textures: index 1 for open and index 0 for closed.
	/// </summary>
	public void openSwipMenu(bool isopen) {
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_click);
		
		_objMenuPage.SetActive(isopen);	
		FriendsBoard_.gameObject.SetActive(!isopen);
		
		if(isopen){
			_objMenuBtm.mainTexture = _objMenuBtmImage[1];
			_uilabelHeader.text = "MENU";
		} else {
			_objMenuBtm.mainTexture = _objMenuBtmImage[0];
			_uilabelHeader.text = "SCOREBOARD";
		}
	}
	
	public void _OnShop() {
		btm_click.bc.Btm_onShop();
	}
	
	public void _OnCre() {
		btm_click.bc.Btm_onCredit();
	}
	
}
