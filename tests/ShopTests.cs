using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The shop: products from the store, and what each store answer to a purchase unlocks.</summary>
public class ShopTests
{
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

	[Fact]
	public void Job14_ShopListsTheStoreProductsAndBuyingAnswersUnpaid ()
	{
		using (Play p = new Play ()) {
			string shop = OpenShop (p).Show ();
			Assert.Equal (5, Regex.Matches (shop, "button buy").Count);
			Assert.Contains ("label _uidata: A pack of 10 tokens\nlabel _uiCost: $ 0.99", shop);
			Assert.Contains ("label _uidata: Play without ads\nlabel _uiCost: $ 1.99", shop);
			Assert.DoesNotContain ("500", shop);
			p.Do ("click buy 1", "click buy 3");
			Assert.Contains ("Billing: purchase token_10, not paid", p.Out);
			Assert.Contains ("Billing: purchase removeads, not paid", p.Out);
			Assert.Equal (5, _data_character.token);
			Assert.Equal (0, PlayerPrefs.GetInt ("removeads"));
			p.Do ("click btn_close");
			Assert.Contains ("page StartPage", p.Show ());
			p.NoExceptions ();
		}
	}
}
