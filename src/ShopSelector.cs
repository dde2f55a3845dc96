/*
 * Shows one purchasable product in the shop grid. init copies a product entry's key, head, value
 * and type, fills the labels, and loads the image at imageInapp/ plus the key. It then checks the
 * PlayerPrefs flag named by the head. _Onbuy asks the owning _ShopPage to start a purchase only
 * when that check allows it.
 */
using UnityEngine;

public class ShopSelector : MonoBehaviour {
	public InappType _inapptype = InappType.one;
	public int _Value = 0;
	public UILabel _uiCost;
	public UILabel _uidata;
	public UITexture _uiImage;
	public UIButton _uibtm;

	public string _key;
	public string _strHead;
	
	private _ShopPage _shop;

	public void init(string key, string Head, int value, InappType inpt, string Title, string Data, string Cost, _ShopPage shop) {
		_key = key;
		_strHead = Head;
		_Value = value;
		_inapptype = inpt;
		_uidata.text = Data;
		// Cost arrives as store text, so the label is a dollar sign followed by that text
		// unchanged.
		_uiCost.text = "$ "+Cost;
	
		_uiImage.mainTexture = Resources.Load ("imageInapp/"+key) as Texture;
		
		_shop = shop;
	
		refeshBtm();
	}
	/// <summary>
	/// A stored 1 under _strHead disables the button and normally blocks buying, but InappType.many
	/// products still return true so they can be bought again.
	/// </summary>
	public bool refeshBtm() {
		bool bl = true;
		int aa= PlayerPrefs.GetInt(_strHead);
		
		if (aa == 1) {
			_uibtm.isEnabled = false;
			bl = false;	
		}	
		if(_inapptype== InappType.many){
			bl = true;	
		}
		return bl;
	}
	
	public void _Onbuy() {
		if (refeshBtm()) {
			_shop.CallInApp(this);
		}
	}
	
	
}
