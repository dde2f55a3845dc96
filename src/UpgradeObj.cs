/*
 * Shows one upgrade row. init stores the row text, the SaveType it raises and the owning
 * _UpgradePage, loads an icon named after the SaveType, and refreshes. refeshBtm reads the current
 * level, looks the token cost up in the page's _TokenCost table, and picks a button state. Upgrade
 * hands the row back to the page, which spends the tokens and then refreshes every row.
 */
using UnityEngine;

public class UpgradeObj : MonoBehaviour {
	
	private _UpgradePage _upMG;
	public UITexture image_icon;
	public UILabel text_name;
	public UILabel text_tokenuse;
	public UIButton utm_up;
	
	public int lv = 0;
	public int cost= 0;
	
	public SaveType _Uptype;
	public string _data;
	
	public void Upgrade() {
		_upMG.Upgrade_Main(this);
	}
	public void init(string data, SaveType st, _UpgradePage upmg) {
		_upMG = upmg;
		_Uptype = st;
		_data = data;
		image_icon.mainTexture = Resources.Load("Upgrade/"+st.ToString()) as Texture;
		refeshBtm();
	}
	
	public btmType refeshBtm() {
		lv =  _data_editor.getvalue(_Uptype);
		// Below con_MaxUpgrade the level indexes _TokenCost directly, so that array needs at least
		// con_MaxUpgrade entries; at level 2, for example, the cost is _TokenCost[2].
		if (lv < _data_confix.con_MaxUpgrade ) {
			cost = _upMG._TokenCost[lv];
			text_tokenuse.text = cost + " Token";
		} else {
			cost = 0;
			text_tokenuse.text = "Maximum Level";
		}
		
		// Every @ in the row text is replaced with the stat's current value from getData.
		string tt = _data.Replace("@", _data_editor.getData(_Uptype).ToString());
		text_name.text =  tt;
			
		btmType dd = btmType.can;

		if (_data_character.token < cost) {
			dd = btmType.cannot;
		}
		
		// Max level is checked last, so a maxed row shows full even when tokens are short. The
		// state's int value then indexes imageBtm.
		if (lv >= _data_confix.con_MaxUpgrade) {
			dd = btmType.full;
		}
		
		utm_up.gameObject.GetComponent<UITexture>().mainTexture = _upMG.imageBtm [(int)dd]; 
		
		if (dd == btmType.can) {
			utm_up.isEnabled = true;
		} else {
			utm_up.isEnabled = false;
		}
		
		return dd;	
	}

}
