using UnityEngine;

public class _UpgradePage : MonoBehaviour {
	
	public GameObject prefabs_bar;
	public UIGrid grid;
	
	// Upgrada
	public Texture[] imageBtm;
	public int[] _TokenCost;
	
	public void initz() {
		
		TextAsset txt = (TextAsset)Resources.Load ("upgradelist");
		string[] lines = txt.text.TrimEnd('\r', '\n').Split('\n');
		Debug.Log(txt.text);
		
		for (int i = 0; i < lines.Length; i++) {
			
			string[] datainline = lines[i].Split(',');
			string _keySaveType = datainline[0];
			string _strData = datainline[1];
			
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
			
			
			
			GameObject tt = gen(_strData, SaveType_);
			
		}
		
	}
	
	private GameObject gen(string data, SaveType st) {
 		GameObject cc = Instantiate(prefabs_bar) as GameObject;
		cc.transform.parent = grid.transform; 
		cc.transform.position = Vector3.zero;
		cc.transform.localScale = Vector3.one;
				
		cc.GetComponent<UpgradeObj>().init(data, st, this);
        grid.repositionNow = true;
		
		return cc;
	}
	
	
	public void Upgrade_Main(UpgradeObj Up) {
        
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
	
	private void refeshAll() {
		int jjj = grid.transform.childCount;
		
		for (int i = 0; i < jjj; i++) {
			UpgradeObj aa = grid.transform.GetChild(i).gameObject.GetComponent<UpgradeObj>();
			aa.refeshBtm();
		}
	}
	public void close() {
		OpenPage_.op.ClosePage ();
		OpenPage_.op.OpenPage (PageType.StartPage);
	}
}
