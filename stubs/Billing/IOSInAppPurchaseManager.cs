// Stand-in for the iOS store plug-in: products from the catalogue, purchases that are never paid, an
// empty restore. Each answer comes on a later frame through the instance's Action callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	public Action<ISN_Result> OnStoreKitInitComplete = delegate { };
	public Action<IOSStoreKitResponse> OnTransactionComplete = delegate { };
	public Action<ISN_Result> OnRestoreComplete = delegate { };
	public List<IOSProductTemplate> products = new List<IOSProductTemplate> ();
	public List<string> ids = new List<string> ();
	public bool IsStoreLoaded;

	public void addProductId (string id)
	{
		ids.Add (id);
	}

	public void loadStore ()
	{
		Engine.Later (() => {
			products.Clear ();
			foreach (string[] p in BillingCatalogue.Find (ids)) {
				products.Add (new IOSProductTemplate { title = p [1] });
			}
			IsStoreLoaded = true;
			OnStoreKitInitComplete (new ISN_Result (true));
		});
	}

	public void buyProduct (string id)
	{
		Debug.Log ("Store: buy " + id + ", not paid");
		// Every purchase fails with code 2 and no payment sheet here, where the real plug-in runs
		// a StoreKit payment and reports its outcome.
		IOSStoreKitResponse r = new IOSStoreKitResponse { productIdentifier = id, state = InAppPurchaseState.Failed };
		r.error = new IOSStoreKitError { code = 2, description = "Not paid" };
		Engine.Later (() => OnTransactionComplete (r));
	}

	public void restorePurchases ()
	{
		Engine.Later (() => OnRestoreComplete (new ISN_Result (true)));
	}
}

public class IOSProductTemplate
{
	public string title;
}

public enum InAppPurchaseState
{
	Purchased,
	Restored,
	Deferred,
	Failed
}

public class IOSStoreKitResponse
{
	public string productIdentifier;
	public InAppPurchaseState state;
	public IOSStoreKitError error;
}

public class IOSStoreKitError
{
	public int code;
	public string description;
}

public class ISN_Result
{
	public bool IsSucceeded;

	public ISN_Result (bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}
