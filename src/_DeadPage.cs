/*
 * Sets up the end-of-round page. init decides whether to reveal the bonus button, shows the
 * round's points and the stored top score, and passes that score to FB_instan.FB when it exists.
 * The bonus cooldown is kept as a date string in PlayerPrefs under datekeep. setBonus moves that
 * date NextHoursTime hours ahead and reruns init. The remaining buttons forward to btm_click.bc.
 */
using UnityEngine;

public class _DeadPage : MonoBehaviour {
	/// <summary>
	/// NextHours gates the bonus on the stored datekeep date; ChangePer instead passes
	/// NextHoursTime, cast to int, to GameState_._random.
	/// </summary>
	public getBonusType _getBonusType = getBonusType.NextHours;
	public double NextHoursTime;
	
	public UITexture _LogoEndGame;
	public UILabel _uiLabelPoint;
	public UILabel _uiLabelBesePoint;
	public UILabel _uiLabelCoint;
	public UIButton _uibtm_replay;
	public UIButton _uibtm_home;
	public UIButton _uibtm_fb;
	public UIButton _uibtm_tw;
	public UIButton _uibtm_more;
	public UIButton _uibtm_bonus;

	// Use this for initialization
	public void init() {
		_uibtm_bonus.gameObject.SetActive(false);
		
		if(_getBonusType == getBonusType.NextHours){
		    // A NextHoursTime of zero keeps the bonus hidden in either mode, because the button
		    // was deactivated just above.
		    if ((NextHoursTime != 0 && _ShowcaseBonus() == true) && _uibtm_bonus.gameObject != null) {
			  _uibtm_bonus.gameObject.SetActive(true);
		    } 
		} else if(_getBonusType == getBonusType.ChangePer){
			if ((NextHoursTime != 0 && GameState_._random((int)NextHoursTime)) && _uibtm_bonus.gameObject != null) {
			  _uibtm_bonus.gameObject.SetActive(true);
		    } 
		}
		
		bool Topvalue = GameState_.CheckToppoint();
		int Fixvalue = GameState_.getToppoint();
		
		_uiLabelPoint.text = GameState_.Point.ToString("#,##0");
		// An asterisk marks the top score when CheckToppoint reports true.
		if (Topvalue == true) {
			_uiLabelBesePoint.text = Fixvalue.ToString("#,##0")+"*";
		}else {
			_uiLabelBesePoint.text = Fixvalue.ToString("#,##0");
		}
		
		if (FB_instan.FB != null) {
			FB_instan.FB.UpdateScore(Fixvalue);
		}
		
	}
	
	public void DesBonus() {
		Destroy(_uibtm_bonus.gameObject);
	}
	
	public bool _ShowcaseBonus() {
		bool iscanshowbonus = false;
		
		System.DateTime now = System.DateTime.Now;
		System.DateTime resultValue;
		// A missing or unparsable datekeep counts as due, so the bonus shows on the first check.
		// Otherwise the bonus is due once the local time reaches the stored time.
		if (System.DateTime.TryParse(PlayerPrefs.GetString("datekeep"), out resultValue )) {
			
			if (now >= resultValue) { 
				iscanshowbonus = true;
			}
			Debug.Log("Now"+now.ToString());
			Debug.Log("Next"+resultValue.ToString());
		} else {
			iscanshowbonus = true;
		}
		
		return iscanshowbonus;
	}
	
	public void setBonus() {
		System.DateTime now = System.DateTime.Now;
		// With NextHoursTime set to 3, for example, the bonus next becomes due three hours from
		// now. The date is written in the current culture's format and read back by TryParse in
		// _ShowcaseBonus.
		now = now.AddHours(NextHoursTime);
		PlayerPrefs.SetString("datekeep", now.ToString());
		Debug.Log("SET:"+now.ToString());
		
		init();
	}
	
	public void _OnReplay() {
		btm_click.bc.Btm_onReplay();
	}
	public void _OnTw() {
		btm_click.bc.Btm_onTW();
	}
	public void _OnFb() {
		btm_click.bc.Btm_onFB();
	}
	public void _OnHome() {
		btm_click.bc.Btm_onHome();
	}
	public void _OnMore() {
		btm_click.bc.Btm_onMore();
	}
	public void _OnBonus() {
		Debug.Log("_OnBonus");
		btm_click.bc.Btm_onBonus();
	}
	
}
