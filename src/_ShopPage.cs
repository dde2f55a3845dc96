/*
 * Runs the in-app purchase shop. Init reads the product list from the inappkey text resource,
 * registers each key with the Android purchase manager, and loads the store. The success callback
 * fills in store titles, prices and descriptions, reapplies owned one-time unlocks, and builds one
 * ShopSelector per product. CallInApp remembers the chosen selector in shopSelect_product until a
 * finish method applies the unlock by head string and clears it. Input is blocked through
 * OpenPage_.op.NotClickAll while the store loads and while a purchase is pending.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shop product: store key, the head string that saveUnlock acts on, a value, a type, and the
/// store title, description and price that are filled in after loading.
/// </summary>
public class inappdatalist {
	public string _keyInapp;
	public string _strHead;
	public int _value;
	public InappType _InappType = InappType.one;

	public string _strTitle;
	public string _strData;
	public string _strPrice;
	
	public GooglePurchaseTemplate GPTs;
}

public class _ShopPage : MonoBehaviour {
	
	//[IN APP START]_____________
	public static List<inappdatalist> DataList_Inapp = new List<inappdatalist>();
	public EventDelegate _GetCoin;
	public EventDelegate _GetAllCharacter;
	/// <summary>
	/// When true, CallInApp skips the store and reports an immediate successful purchase.
	/// </summary>
	public bool testCallbackNow;
		
	public UIButton _restoreBtn;

	public UIGrid grid;
	public GameObject _ShopselectorPerFabs;
	
	private ShopSelector shopSelect_product;
	/// <summary>
	/// No loop exits early, so the last matching entry wins; when no key matches the result is
	/// many.
	/// </summary>
	public InappType GetstrTypeInappkey(string product_id)
    {
        InappType Head = InappType.many;
        for (int i = 0; i < DataList_Inapp.Count; i++) {
			if (DataList_Inapp[i]._keyInapp == product_id) {
				Head = DataList_Inapp[i]._InappType;
			}
		}
		return Head;
    }
	public string GetstrHeadkey(string product_id)
    {
        // Returns an empty string when no key matches.
        string Head = "";
        for (int i = 0; i < DataList_Inapp.Count; i++) {
			if (DataList_Inapp[i]._keyInapp == product_id) {
				Head = DataList_Inapp[i]._strHead;
			}
		}
		return Head;
    }
    /// <summary>
    /// Returns the index of the last entry with this key, or -1 when none matches.
    /// </summary>
    public int GetindexHeadkey(string product_id)
    {
        int Head = -1;
        for (int i = 0; i < DataList_Inapp.Count; i++) {
			if (DataList_Inapp[i]._keyInapp == product_id) {
				Head = i;
			}
		}
		return Head;
    }
	
	public void Init() {
		// Blocks input until one of the two store-load callbacks releases it.
		OpenPage_.op.NotClickAll (true);
		
		LoadDataText ();
		
		_restoreBtn.gameObject.SetActive(false);
		
		for (int i = 0; i < DataList_Inapp.Count; i++) {
			
			// One-time products are registered as non-consumable and all others as consumable.
			if (GetstrTypeInappkey(DataList_Inapp[i]._keyInapp) == InappType.one) {
		        InAppPurchaseAndroidManager.AddProduct (DataList_Inapp[i]._keyInapp, AndroidPurchaseType.Non_Consumable);
			} else {
				 InAppPurchaseAndroidManager.AddProduct (DataList_Inapp[i]._keyInapp, AndroidPurchaseType.Consumable);
			}
			
		}
		InAppPurchaseAndroidManager.instance.LoadStore(new InAppPurchaseAndroidManager.LoadStoreSuccessCallback(LoadStoreSuccessCallback), new InAppPurchaseAndroidManager.LoadStoreFailedCallback(LoadStoreFailedCallback));
	}
	
	/// <summary>
	/// Each line has the form key#head#value#type. Every line needs at least four fields and an
	/// integer third field, or the indexing or Convert.ToInt32 throws.
	/// </summary>
	private void LoadDataText() {
		DataList_Inapp.Clear();
		
		TextAsset txt = (TextAsset)Resources.Load ("inappkey");
		
		// Lines are split on newline only, so the file needs plain newline endings; a carriage
		// return left on the type field makes it match neither one nor many.
		string[] lines = txt.text.Split('\n');
		for (int i = 0; i < lines.Length; i++) {
			string[] datainline = lines[i].Split('#');
			string _keyInapp = datainline[0];
			string _strHead = datainline[1];
			int _value = System.Convert.ToInt32 (datainline[2]);
			
			// Any type text other than many leaves the default one.
			InappType InappType_ = InappType.one; 
			if (datainline[3] == "one") {
				InappType_ = InappType.one; 
			} 
			if (datainline[3] == "many") {
				InappType_ = InappType.many; 
			} 
			
			inappdatalist tt = new inappdatalist();
			tt._keyInapp = _keyInapp;
			tt._strHead = _strHead;
			tt._value = _value;
			tt._InappType = InappType_;
			
		    DataList_Inapp.Add (tt);
		}
	}
	
	/// <summary>
	/// Builds selectors from the first count list entries, parents them to the grid at unit scale,
	/// and passes this page so their buy buttons call CallInApp.
	/// </summary>
	private void CreSelectorBae(int count) {
		for (int i = 0; i < count; i++) {
			GameObject selectorObj = Instantiate(_ShopselectorPerFabs, grid.transform.position, Quaternion.identity) as GameObject;
			selectorObj.transform.parent = grid.transform;
			selectorObj.transform.localScale = Vector3.one;
			selectorObj.transform.localPosition = Vector3.zero;
			
			selectorObj.GetComponent<ShopSelector>().init(DataList_Inapp[i]._keyInapp, 
			                                              DataList_Inapp[i]._strHead, 
			                                              DataList_Inapp[i]._value, 
			                                              DataList_Inapp[i]._InappType,
			                                              DataList_Inapp[i]._strTitle,
			                                              DataList_Inapp[i]._strData,
			                                              DataList_Inapp[i]._strPrice,
			                                              this);
			
			grid.Reposition();
		}
	}
	
	public void restore() {
	}
	
	public void Close() {	
		OpenPage_.op.OpenPage (PageType.StartPage);
	}
	
	//[Callback Shop]_____________________________________________________________________
	public ShopSelector getCallbackShop() {
		return shopSelect_product;
	}
	
	public void CallInApp(ShopSelector shopSelect) {
		// The grid is hidden and input blocked until a finish method restores them; the selector
		// is kept so the finish methods know which head to unlock.
		grid.gameObject.SetActive(false);
		OpenPage_.op.NotClickAll (true);
		
		shopSelect_product = shopSelect;
		if (testCallbackNow == true) {
			// The test path builds a Purchased response for the selector's key and goes straight
			// through FinishReturn.
			IOSStoreKitResponse response = new IOSStoreKitResponse();
			response.state = InAppPurchaseState.Purchased;
			response.productIdentifier = shopSelect._key;
			
		    FinishReturn (true, response);
			
		} else {
		    // Real purchases go through the Android manager, whose success and failure callbacks
		    // both route to FinishReturn_Android.
		    InAppPurchaseAndroidManager.instance.BuyProduct (shopSelect_product._key, TransactionSuccessCallback_android, TransactionFailedCallback_android);
		}
	}
	
	private void TransactionSuccessCallback_ios(IOSStoreKitResponse response) {
	    FinishReturn(true, response); 
	}

	private void TransactionFailedCallback_ios(IOSStoreKitResponse response) {
	    FinishReturn(false, response);
	}
	
	private void TransactionSuccessCallback_android(GooglePurchaseTemplate response) {
	    FinishReturn_Android(true, response); 
	}

	private void TransactionFailedCallback_android(GooglePurchaseTemplate response) {
	    FinishReturn_Android(false, response);
	}
	
	//[Finish]_________________________________________________________________________________
	public void FinishReturn_Android(bool isCanbuy, GooglePurchaseTemplate response) {

		// The grid and input are restored first, whatever the outcome.
		grid.gameObject.SetActive(true);
		OpenPage_.op.NotClickAll (false);
		
		if (isCanbuy == true) {
			
			// A completed purchase unlocks the head of the selector saved by CallInApp.
			if (response.state == GooglePurchaseState.PURCHASED) {
    	        saveUnlock(shopSelect_product._strHead);
		    }
			if (response.state == GooglePurchaseState.REFUNDED) {
                for (int i = 0; i < DataList_Inapp.Count; i++) {
			        if (response.SKU == DataList_Inapp[i]._keyInapp) {
    	                saveUnlock(GetstrHeadkey(DataList_Inapp[i]._keyInapp));
		            }
		        }
		    }
		} else {
			Debug.Log("Not Buy");
		}
		
		// saveUnlock has already run by this point, so a coin event handler can still read the
		// selector's _Value through getCallbackShop. Clearing shopSelect_product afterwards makes
		// getCallbackShop return null until the next CallInApp.
		if (shopSelect_product != null) {
		    shopSelect_product.refeshBtm();
		}
        shopSelect_product = null;	
	}
	
	/// <summary>
	/// Follows the same sequence as FinishReturn_Android for the iOS-style response and is also
	/// used by the test path. A Restored state unlocks by matching productIdentifier against the
	/// list.
	/// </summary>
	public void FinishReturn(bool isCanbuy, IOSStoreKitResponse response) {
		grid.gameObject.SetActive(true);
		OpenPage_.op.NotClickAll (false);
		
		if (isCanbuy == true) {
			
			if (response.state == InAppPurchaseState.Purchased) {
    	        saveUnlock(shopSelect_product._strHead);
		    }
			if (response.state == InAppPurchaseState.Restored) {
                for (int i = 0; i < DataList_Inapp.Count; i++) {
			        if (response.productIdentifier == DataList_Inapp[i]._keyInapp) {
    	                saveUnlock(GetstrHeadkey(DataList_Inapp[i]._keyInapp));
		            }
		        }
		    }
		} else {
			Debug.Log("Not Buy");
		}
		
		if (shopSelect_product != null) {
		    shopSelect_product.refeshBtm();
		}
        shopSelect_product = null;	
	}
	
	/// <summary>
	/// Applies a purchase by head string, and unknown heads do nothing. coin runs _GetCoin; the
	/// other heads set PlayerPrefs flags to 1, and any head that removes ads also passes false to
	/// _AsdFuntion.ads.ShowAdmod. ShopSelector.refeshBtm reads the flag under its own head, so
	/// these flags disable the buttons of bought one-time products.
	/// </summary>
	public void saveUnlock(string strHead) {
		if (strHead == "removeads") {
			PlayerPrefs.SetInt("removeads", 1);
			_AsdFuntion.ads.ShowAdmod(false);
		}
		if (strHead == "coin") {
			_GetCoin.Execute();
		}
		if (strHead == "allchar") {
			PlayerPrefs.SetInt("allchar", 1);
		}
		
		if (strHead == "removeadsANDallchar") {
			PlayerPrefs.SetInt("removeadsANDallchar", 1);
			
			PlayerPrefs.SetInt("removeads", 1);
			PlayerPrefs.SetInt("allchar", 1);
			_AsdFuntion.ads.ShowAdmod(false);
			
		}
	}
	
	//Callback Android
	private void LoadStoreSuccessCallback() {
		// Releases input, then walks the store inventory, using each SKU's list index directly, so
		// every store SKU is expected to appear in DataList_Inapp.
		OpenPage_.op.NotClickAll (false);
		int count = 0;
        foreach(GoogleProductTemplate p in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) {
			int indexkey = GetindexHeadkey(p.SKU);
			DataList_Inapp[indexkey]._strTitle = p.title;
			DataList_Inapp[indexkey]._strPrice = p.price;
			DataList_Inapp[indexkey]._strData = p.description;
			
  			// Only one-time products are checked for ownership, so previously bought unlocks are
  			// reapplied on each store load.
  			if (GetstrTypeInappkey(p.SKU) == InappType.one) {
	  	        if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(p.SKU) == true) {
		            string strHead = GetstrHeadkey(p.SKU);
		            saveUnlock(strHead);
			    }
		    }
			count++;
		}
		// count equals the number of store products and is applied to the first count list
		// entries.
		CreSelectorBae(count);
	}
	
	private void LoadStoreFailedCallback() {
        // On failure only input is released and no selectors are built, so the grid stays empty.
        OpenPage_.op.NotClickAll (false);
	}
}
