/*
 * Special-ads offer page with two states. init shows the accept and decline buttons with the
 * SpecialAds_Head and SpecialAds_Data texts. _changefinishpage swaps to the finish button with the
 * SpecialAdsFinish texts. Texts are read from PlayerPrefs only when OpenPage_.op._readTextData is
 * true.
 */
using UnityEngine;

public class _SpecialAds : MonoBehaviour {
	public UILabel _uiLabelHead;
	public UILabel _uiLabelData;
	public UIButton _uibtm_acceptSpecialAds;
	public UIButton _uibtm_desSpecialAds;
	public UIButton _uibtm_getfinishSpecialAds;
	
	// Use this for initialization
	public void init () {
		if(OpenPage_.op._readTextData == true){
	       _uiLabelHead.text = PlayerPrefs.GetString("SpecialAds_Head");
	       _uiLabelData.text = PlayerPrefs.GetString("SpecialAds_Data");
		}
		_uibtm_acceptSpecialAds.gameObject.SetActive(true);
		_uibtm_desSpecialAds.gameObject.SetActive(true);
		// After either method runs, exactly one of the two button sets is visible.
		_uibtm_getfinishSpecialAds.gameObject.SetActive(false);
	}
	
	public void _changefinishpage() {
		if(OpenPage_.op._readTextData == true){
	       _uiLabelHead.text = PlayerPrefs.GetString("SpecialAdsFinish_Head");
	       _uiLabelData.text = PlayerPrefs.GetString("SpecialAdsFinish_Data");
		}
		_uibtm_acceptSpecialAds.gameObject.SetActive(false);
		_uibtm_desSpecialAds.gameObject.SetActive(false);
		_uibtm_getfinishSpecialAds.gameObject.SetActive(true);
	}
	
	public void _OnAccept() {
		btm_click.bc.Btm_onAcc_Special();
	}
	
	public void _OnDes() {
		btm_click.bc.Btm_onDes_Special();
	}
	
	public void _OnGetFinish() {
		btm_click.bc.Btm_onGetFinishConfirm_Special();
	}
}
