using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Scenery, the calls kept for other code, the inventory example.</summary>
public class OtherTests
{
	static int Count (string text, string part)
	{
		return Regex.Matches (text, Regex.Escape (part)).Count;
	}

	static int PlayPages ()
	{
		Transform pages = OpenPage_.op.transform;
		return Enumerable.Range (0, pages.childCount).Count (i => pages.GetChild (i).name == "GamePlay(Clone)");
	}

	/// <summary>The numbers of the screen's scenery line: camera size, sky offset, then the tiles' heights.</summary>
	static float[] Scenery (Play p)
	{
		string line = p.Show ().Split ('\n').Single (l => l.StartsWith ("scenery:"));
		return Regex.Matches (line, "-?\\d+\\.\\d+").Select (m => float.Parse (m.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray ();
	}

	[Fact]
	public void TilesRecycledSkyScrollsCameraSized ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 3);
			float[] start = Scenery (p);
			Assert.Equal (new[] { 41.7f, 0, 20, 40, 60 }, start.Where ((v, i) => i != 1));
			// The sky scrolls at its speed and wraps at 1.
			float speed = p.Find ("Sky").GetComponent<MatreralMoveSet_> ().speed;
			p.Do ("wait 3");
			Assert.Equal (start [1] + 3 * speed, Scenery (p) [1], 2);
			p.Do ("wait " + (1 / speed));
			Assert.Equal (start [1] + 3 * speed, Scenery (p) [1], 2);
			// Pressed on, the tiles move down; the lowest, past the bottom, gives way to a new one on top.
			for (int i = 0; i < 21; i++) {
				p.Do ("b");
			}
			float[] tiles = Scenery (p).Skip (2).ToArray ();
			Assert.Equal (new[] { 9.5f, 29.5f, 49.5f, 69.5f }, tiles);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void CallsForOtherCode ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 3);
			// Analytics: sessions start on first use and Flurry's ends with the scene.
			Assert.NotNull (Analytics.instance);
			Assert.Contains ("GoogleAnalyticsV3: session started", p.Out);
			Assert.Contains ("FlurryAgent: session started", p.Out);
			// SoundManager plays the click effect from Resources.
			SoundManager.ClickEffect ();
			Assert.EndsWith ("Sound: clickEffect\n", p.Out);
			// A pushed message reaches the game's listeners.
			List<string> messages = new List<string> ();
			NotificationManager.PushNotificationMessageLoaded += messages.Add;
			GoogleCloudMessageService.ActionCouldMessageLoaded ("Come back!");
			Assert.Equal (new[] { "Come back!" }, messages);
			// The play page is copied once however often it is asked for.
			OpenPage_.op.OpenPlayPage ();
			OpenPage_.op.OpenPlayPage ();
			Engine.Frame ();
			Assert.Equal (1, PlayPages ());
			OpenPage_.op.ClosePlayPage ();
			Engine.Frame ();
			Assert.Equal (0, PlayPages ());
			// iOS store: products load, a purchase fails unpaid, a paid answer (raised as the store would) succeeds.
			List<string> store = new List<string> ();
			InAppPurchaseiOSManager.AddProduct ("token_10");
			InAppPurchaseiOSManager.instance.LoadStore (() => store.Add ("loaded"), () => store.Add ("not loaded"));
			p.Do ("wait 0.1");
			Assert.Contains ("10 Tokens", InAppPurchaseiOSManager.products.Select (x => x.title));
			InAppPurchaseiOSManager.instance.BuyProduct ("token_10", r => store.Add ("paid " + r.productIdentifier), r => store.Add ("failed " + r.productIdentifier));
			p.Do ("wait 0.1");
			IOSInAppPurchaseManager.instance.OnTransactionComplete (new IOSStoreKitResponse { productIdentifier = "token_10", state = InAppPurchaseState.Purchased });
			Assert.Equal (new[] { "loaded", "failed token_10", "paid token_10" }, store);
			Assert.Contains ("Message: Store Kit Response - product token_10 state: Failed", p.Out);
			// bpTimer runs the method once after the time, then goes.
			bpTimeCooldownReturn timer = bpTimer.GameTime.CoolDown (1, new EventDelegate (btm_click.bc, "Btm_onShop"));
			p.Do ("wait 0.9");
			Assert.Contains ("page StartPage", p.Show ());
			p.Do ("wait 0.3");
			Assert.Contains ("page ShopPage", p.Show ());
			Assert.True (timer == null);
			// mover: an arc of 1 s from (0,0) to (10,0) at 45 degrees, highest (2.5) half-way, then the callback once.
			GameObject ball = new GameObject ("ball");
			mover m = ball.AddComponent<mover> ();
			m.autostart = m.autosnep = true;
			m.myVector_ = new Vector3 (10, 0, 0);
			m.g = 20;
			m.radius = 135;
			m._OnTimeOut = new EventDelegate (btm_click.bc, "Btm_onPause");
			p.Do ("wait 0.5");
			Assert.Equal (5f, ball.transform.position.x, 1);
			Assert.Equal (2.5f, ball.transform.position.y, 1);
			p.Do ("wait 1");
			Assert.Equal (new Vector3 (10, 0, 0), ball.transform.position);
			Assert.Equal (1, Count (p.Out, "PageType:PausePage"));
			p.Do ("click _uibtm_home");
			Assert.Contains ("FlurryAgent: session ended", p.Out);
			// Started twice it takes the same arc; one never started stays put and keeps its callback.
			mover twice = new GameObject ("twice").AddComponent<mover> ();
			twice.myVector_ = m.myVector_;
			twice.g = 20;
			twice.radius = 135;
			twice.Start_now ();
			twice.Start_now ();
			new GameObject ("idle").AddComponent<mover> ()._OnTimeOut = new EventDelegate (btm_click.bc, "Btm_onPause");
			p.Do ("wait 0.5");
			Assert.Equal (5f, twice.transform.position.x, 1);
			Assert.Equal (2.5f, twice.transform.position.y, 1);
			Assert.Equal (1, Count (p.Out, "PageType:PausePage"));
			p.NoExceptions ();
		}
	}

	[Fact]
	public void InventoryEquipsAtStartAndAtRandom ()
	{
		using (Play p = new Play ()) {
			p.Launch (3, 1);
			Assert.Contains ("label SlotWeapon: Sword\nlabel SlotShield: Shield\nlabel SlotBody: \n", p.Show ());
			p.Do ("click EquipRandom", "click EquipRandom");
			Assert.Contains ("label SlotWeapon: Sword\nlabel SlotShield: Shield\nlabel SlotBody: Body Armour\n", p.Show ());
			p.NoExceptions ();
		}
	}
}
