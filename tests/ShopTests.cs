/*
 * Opens the shop and simulates store answers to purchases, then checks tokens, PlayerPrefs flags,
 * banner lines and button states. Buy sends OnClick to a product's buy button, and Paid raises the
 * billing callbacks directly: it adds non-consumables to the inventory first, and for consumables
 * it raises a consumed answer after the purchased one. Each test waits a second after the answers
 * before asserting.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The shop: products from the store, and what each store answer to a purchase unlocks.</summary>
public class ShopTests
{
	/// <summary>
	/// Launch returns the session, so the shop tap chains onto it and the same Play comes back.
	/// </summary>
	static Play OpenShop (Play p)
	{
		return p.Launch (1, 4).Do ("click _uibtm_shop");
	}

	/// <summary>Taps a product's buy button; the store's own answer comes only with the next frame.</summary>
	static void Buy (int product)
	{
		Engine.Find ("buy", product).SendMessage ("OnClick");
	}

	static GooglePurchaseTemplate Purchase (string sku, GooglePurchaseState state)
	{
		return new GooglePurchaseTemplate { SKU = sku, state = state };
	}

	/// <summary>The store's paid answers, raised by the test itself before the stand-in's own unpaid one comes.</summary>
	static void Paid (string sku, GooglePurchaseState state, bool consumable)
	{
		// A non-consumable goes into the inventory before the purchase event, so it counts as
		// owned when that event is handled.
		GooglePurchaseTemplate purchase = Purchase (sku, state);
		if (!consumable) {
			AndroidInAppPurchaseManager.instance.inventory.purchases.Add (purchase);
		}
		AndroidInAppPurchaseManager.ActionProductPurchased (new BillingResult (0, "Purchased", purchase));
		if (consumable) {
			AndroidInAppPurchaseManager.ActionProductConsumed (new BillingResult (0, "Consumed", purchase));
		}
	}

	[Fact]
	public void ShopListsTheStoreProductsAndBuyingAnswersUnpaid ()
	{
		using (Play p = new Play ()) {
			string shop = OpenShop (p).Show ();
			// Five products, each with its own buy button.
			Assert.Equal (5, Regex.Matches (shop, "button buy").Count);
			Assert.Contains ("label _uidata: A pack of 10 tokens\nlabel _uiCost: $ 0.99", shop);
			Assert.Contains ("label _uidata: Play without ads\nlabel _uiCost: $ 1.99", shop);
			Assert.DoesNotContain ("500", shop);
			p.Do ("click buy 1", "click buy 3");
			Assert.Contains ("Billing: purchase token_10, not paid", p.Out);
			Assert.Contains ("Billing: purchase removeads, not paid", p.Out);
			// Unpaid answers leave the count at 5 and the removeads flag at 0.
			Assert.Equal (5, _data_character.token);
			Assert.Equal (0, PlayerPrefs.GetInt ("removeads"));
			p.Do ("click btn_close");
			Assert.Contains ("page StartPage", p.Show ());
			p.NoExceptions ();
		}
	}

	[Fact]
	public void StoreLoading_ReopenedShopListsEachProductOnceWithoutBlocking ()
	{
		using (Play p = new Play ()) {
			OpenShop (p).Do ("click btn_close", "click _uibtm_shop");
			// Reopening still lists five buttons rather than adding a second set.
			Assert.Equal (5, Regex.Matches (p.Show (), "button buy").Count);
			Assert.Null (p.Find ("MarkNotClickAll"));
			// The store set-up runs once across both openings.
			Assert.Equal (1, Regex.Matches (p.Out, "Setup successful").Count);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void Purchase_PaidCoinPackAddsItsTokens ()
	{
		using (Play p = new Play ()) {
			OpenShop (p);
			Buy (1);
			Paid ("token_10", GooglePurchaseState.PURCHASED, true);
			p.Do ("wait 1");
			// 5 tokens plus the pack's 10 give 15, both in memory and in the shop_token pref.
			Assert.Equal (15, _data_character.token);
			Assert.Equal (15, PlayerPrefs.GetInt ("shop_token"));
			// No input-blocking overlay remains once the purchase is handled.
			Assert.Null (p.Find ("MarkNotClickAll"));
			p.NoExceptions ();
		}
	}

	/// <summary>
	/// First row: a paid removeads purchase leaves allchar at 0. Second row: an already-owned
	/// answer (code 7) for removeads_allchar also sets allchar to 1.
	/// </summary>
	[Theory]
	[InlineData (3, "removeads", false, "allchar", 0)]
	[InlineData (5, "removeads_allchar", true, "allchar", 1)]
	public void Purchase_PaidOrOwnedNoAdsPackRemovesTheBanner (int product, string sku, bool owned, string other, int otherValue)
	{
		using (Play p = new Play ()) {
			OpenShop (p);
			// Counting hidden lines beforehand shows that the purchase hides the banner exactly
			// once more.
			int hidden = Regex.Matches (p.Out, "hidden").Count;
			Buy (product);
			if (owned) {
				AndroidInAppPurchaseManager.ActionProductPurchased (new BillingResult (7, "Item Already Owned", Purchase (sku, GooglePurchaseState.PURCHASED)));
			} else {
				Paid (sku, GooglePurchaseState.PURCHASED, false);
			}
			p.Do ("wait 1");
			Assert.Equal (1, PlayerPrefs.GetInt ("removeads"));
			Assert.Equal (otherValue, PlayerPrefs.GetInt (other));
			Assert.Equal (hidden + 1, Regex.Matches (p.Out, "hidden").Count);
			// The bought product's button is disabled afterwards.
			Assert.False (Engine.Find ("buy", product).GetComponent<UIButton> ().isEnabled);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void Purchase_RefundedCoinPackAddsNothing ()
	{
		using (Play p = new Play ()) {
			OpenShop (p);
			Buy (1);
			Paid ("token_10", GooglePurchaseState.REFUNDED, true);
			p.Do ("wait 1");
			// A refunded pack leaves the count at its starting 5.
			Assert.Equal (5, _data_character.token);
			p.NoExceptions ();
		}
	}
}
