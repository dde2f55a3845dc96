/*
 * Passes the _Value of the selector the shop page is currently buying to
 * manager.mg.UI.ChangeTokan.
 */
using UnityEngine;

public class ExtranalShop_Callback : MonoBehaviour {
	
	public _ShopPage shoppage;
	
	public void getcoin() {
		manager.mg.UI.ChangeTokan(shoppage.getCallbackShop()._Value);
	}
	
	public void getCharAll() {
	}
}
