/*
 * Review prompt that takes its heading and body from the PlayerPrefs keys Review_Head and
 * Review_Data, but only when OpenPage_.op._readTextData is true; otherwise the labels keep their
 * current text.
 */
using UnityEngine;

public class _ReviewPage : MonoBehaviour {
	public UILabel _uiLabelHead;
	public UILabel _uiLabelData;
	public UIButton _uibtm_acceptReview;
	public UIButton _uibtm_desReview;
	public void init() {
		if(OpenPage_.op._readTextData == true){
	       _uiLabelHead.text = PlayerPrefs.GetString("Review_Head");
	       _uiLabelData.text = PlayerPrefs.GetString("Review_Data");
		}
	}
	
	public void _OnAcceptReview() {
		btm_click.bc.Btm_onAcc_Review();
	}
	
	public void _OnDesReview() {
		btm_click.bc.Btm_onDes_Review();
	}
}
