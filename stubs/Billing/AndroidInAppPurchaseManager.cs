// Stand-in for the Android billing plug-in: setup, product details from the catalogue, and purchases
// that are never paid. Each answer comes on a later frame through the static Action callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
	public static Action<BillingResult> ActionProductPurchased = delegate { };
	public static Action<BillingResult> ActionProductConsumed = delegate { };
	public AndroidInventory inventory = new AndroidInventory ();
	public List<string> skus = new List<string> ();
	public bool IsConnectd;

	public void addProduct (string sku)
	{
		skus.Add (sku);
	}

	public void loadStore (string key)
	{
		// The key is ignored, and setup always succeeds with response 0 on a later frame.
		Engine.Later (() => {
			IsConnectd = true;
			ActionBillingSetupFinished (new BillingResult (0, "Setup successful."));
		});
	}

	public void retrieveProducDetails ()
	{
		Engine.Later (() => {
			inventory.products.Clear ();
			foreach (string[] p in BillingCatalogue.Find (skus)) {
				inventory.products.Add (new GoogleProductTemplate { SKU = p [0], title = p [1], price = p [2], description = p [3] });
			}
			ActionRetrieveProducsFinished (new BillingResult (0, "Products: " + inventory.products.Count));
		});
	}

	public void purchase (string sku)
	{
		// No purchase flow appears: every purchase comes back canceled with response 1. The stub
		// itself never adds to inventory.purchases, so consume finds only what other code puts
		// there.
		Debug.Log ("Billing: purchase " + sku + ", not paid");
		GooglePurchaseTemplate p = new GooglePurchaseTemplate { SKU = sku, state = GooglePurchaseState.CANCELED };
		Engine.Later (() => ActionProductPurchased (new BillingResult (1, "Not paid", p)));
	}

	public void consume (string sku)
	{
		GooglePurchaseTemplate p = inventory.GetPurchaseDetails (sku);
		if (p != null) {
			inventory.purchases.Remove (p);
		}
		BillingResult r = p != null ? new BillingResult (0, "Consumed", p) : new BillingResult (8, "Item not owned", new GooglePurchaseTemplate { SKU = sku, state = GooglePurchaseState.CANCELED });
		Engine.Later (() => ActionProductConsumed (r));
	}
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate> ();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate> ();

	public bool IsProductPurchased (string sku)
	{
		return GetPurchaseDetails (sku) != null;
	}

	public GooglePurchaseTemplate GetPurchaseDetails (string sku)
	{
		return purchases.Find (p => p.SKU == sku);
	}
}

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == 0; } }
}

public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public GooglePurchaseState state;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string price;
	public string description;
}
