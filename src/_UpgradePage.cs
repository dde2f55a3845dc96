/*
 * Builds the upgrade shop from the upgradelist text resource, one UpgradeObj row per line, and
 * applies purchases. Upgrade_Main checks the row's level and the player's tokens. It then saves
 * one level through _data_editor.SaveData and passes the negative cost to
 * manager.mg.UI.ChangeTokan. Every row is refreshed afterwards, because a token balance change can
 * alter any row's button state.
 */
using UnityEngine;

public class _UpgradePage : MonoBehaviour {
	
	public GameObject prefabs_bar;
	public UIGrid grid;
	
	// Upgrada
	public Texture[] imageBtm;
	public int[] _TokenCost;
	
	public void initz() {
		
		TextAsset txt = (TextAsset)Resources.Load ("upgradelist");
		// Trailing newlines are trimmed so the last line isn't empty. Each line has the form
		// SaveTypeName,text; lines are split on newline only.
		string[] lines = txt.text.TrimEnd('\r', '\n').Split('\n');
		Debug.Log(txt.text);
		
		for (int i = 0; i < lines.Length; i++) {
			
			string[] datainline = lines[i].Split(',');
			string _keySaveType = datainline[0];
			string _strData = datainline[1];
			
			// A first field that names none of the checked SaveType values falls back to
			// shop_point_lv.
			SaveType SaveType_ = SaveType.shop_point_lv;
			
			if (SaveType.shop_point_lv.ToString() == _keySaveType) {
				SaveType_ = SaveType.shop_point_lv; 
			} 
			if (SaveType.shop_changeBlockbox_lv.ToString() == _keySaveType) {
				SaveType_ = SaveType.shop_changeBlockbox_lv; 
			} 
			if (SaveType.shop_CountSuperJump_lv.ToString() == _keySaveType) {
				SaveType_ = SaveType.shop_CountSuperJump_lv; 
			} 
			
			if (SaveType.shop_timeDef_lv.ToString() == _keySaveType) {
				SaveType_ = SaveType.shop_timeDef_lv; 
			} 
			
			if (SaveType.shop_timeNormalBox_lv.ToString() == _keySaveType) {
				SaveType_ = SaveType.shop_timeNormalBox_lv; 
			} 
			
			if (SaveType.shop_timeMydear_lv.ToString() == _keySaveType) {
				SaveType_ = SaveType.shop_timeMydear_lv; 
			} 
			
			
			
			gen(_strData, SaveType_);
			
		}
		
	}
	
	private GameObject gen(string data, SaveType st) {
 		GameObject bar = Instantiate(prefabs_bar) as GameObject;
		bar.transform.parent = grid.transform; 
		bar.transform.position = Vector3.zero;
		bar.transform.localScale = Vector3.one;
				
		bar.GetComponent<UpgradeObj>().init(data, st, this);
        grid.repositionNow = true;
		
		return bar;
	}
	
	
	public void Upgrade_Main(UpgradeObj Up) {
        
		// At max level, or when the cost is above the token count, nothing is saved or spent, but
		// the row is refreshed either way.
		if (Up.lv < _data_confix.con_MaxUpgrade) {
		     if (_data_character.token >= Up.cost) {
			    //upgrade
			 	_data_editor.SaveData(Up._Uptype, 1);
				
				manager.mg.UI.ChangeTokan(-Up.cost);
				
				refeshAll();
		     }
		}
		Up.refeshBtm();
	}
	
	/// <summary>
	/// Every grid child is expected to carry an UpgradeObj.
	/// </summary>
	private void refeshAll() {
		for (int i = 0; i < grid.transform.childCount; i++) {
			grid.transform.GetChild(i).gameObject.GetComponent<UpgradeObj>().refeshBtm();
		}
	}
	public void close() {
		OpenPage_.op.ClosePage ();
		OpenPage_.op.OpenPage (PageType.StartPage);
	}
}
