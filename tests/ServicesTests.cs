/*
 * Drives the game through a Play session to check Facebook login and the friends board, ad
 * placements, scheduled reminders, push-token posting and settings loading, reading results from
 * the session's accumulated text output and from PlayerPrefs. Lines filters that output by line
 * prefix, and Die ends a run and leaves the game on its dead page. Tests that need an HTTP
 * endpoint start a PushServer. It builds a separate project once per test process, runs it on a
 * port the OS picked, and waits on its printed lines. ResourceText replaces a Resources text file
 * and is opened before Play, so the launch reads the replacement, and it is disposed after Play.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Facebook.MiniJSON;
using UnityEngine;
using Xunit;

/// <summary>Facebook, ads, notifications and settings, and the rules of those services.</summary>
public class ServicesTests
{
	/// <summary>
	/// Splits the whole output gathered so far on newlines, so a prefix matches only at a line
	/// start and the result holds every matching line since the session began, oldest first.
	/// </summary>
	static string[] Lines (Play p, string start)
	{
		return p.Out.Split ('\n').Where (l => l.StartsWith (start)).ToArray ();
	}

	/// <summary>
	/// Collecting a Boom item through the manager, waiting 1.5 s and closing the reborn prompt
	/// leaves the game on DeadPage, as the tests check after each call.
	/// </summary>
	static void Die (Play p)
	{
		manager.mg.KeepItemThis (ItemType.Boom);
		p.Do ("wait 1.5", "click reborn_close");
	}

	[Fact]
	public void FacebookLoginBoardScorePostedAndFriendBeaten ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 3);
			Assert.Contains ("label TextPlz", p.Show ());
			FB_instan.FB.clickLoginGetFriend ();
			p.Do ("click _uibtm_FACEBOOKLOGIN");
			string board = p.Show ();
			Assert.DoesNotContain ("_uibtm_FACEBOOKLOGIN", board);
			Assert.DoesNotContain ("TextPlz", board);
			// Each board entry prints its name label directly followed by its point label, so one
			// Contains checks a name and its score as a pair.
			Assert.Contains ("label _uiName: Blair Friend\nlabel _uiPoint: 40", board);
			Assert.Contains ("label _uiName: Alex Player\nlabel _uiPoint: 0", board);
			Assert.Equal (1, PlayerPrefs.GetInt ("fblogin"));
			// Friends pop up in play from the next scene load on: go home, then play.
			p.Do ("click _uibtm_start", "click _uibtm_home", "click _uibtm_start", "click _uibtm_resume");
			// Four coins leave no friend label and the fifth brings one, which pins the exact
			// pickup at which the pop-up appears.
			for (int i = 0; i < 4; i++) {
				manager.mg.KeepItemThis (ItemType.Coin);
			}
			Assert.DoesNotContain ("label friend", p.Show ());
			manager.mg.KeepItemThis (ItemType.Coin);
			Assert.Contains ("label friend: Emery Friend", p.Show ());
			Die (p);
			Assert.Contains ("page DeadPage", p.Show ());
			p.Do ("click _uibtm_home");
			// The player's own entry now reads 5 where it read 0 before the run.
			Assert.Contains ("label _uiName: Alex Player\nlabel _uiPoint: 5", p.Show ());
			// Each answer (two logins, a fetch after each and one per scene load, two posts) is handled once,
			// however often login was tapped or the scene loaded.
			p.Do ("click _uibtm_start", "click _uibtm_resume");
			Die (p);
			// Select keeps the key order, so the expected array reads as 2 didLogin lines, 4
			// didGetFriendScores lines and 2 didUpdateScore lines.
			Assert.Equal (new[] { 2, 4, 2 }, new[] { "didLogin", "didGetFriendScores", "didUpdateScore" }.Select (k => Lines (p, k).Length));
			p.NoExceptions ();
		}
	}

	[Fact]
	public void BannerPromoMoreAppsInterstitialAndRewardedAd ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 3);
			// Both the banner and the startup interstitial are already in the output once Launch
			// returns.
			Assert.Contains ("AdMob banner ca-app-pub-0000000000000000/0000000001 320x50 at Top: loaded, shown", p.Out);
			Assert.Contains ("Chartboost: interstitial displayed at Startup", p.Out);
			p.Do ("click _uibtm_more");
			Assert.Contains ("didDisplayMoreApps: Default", p.Out);
			p.Do ("click _uibtm_start", "click _uibtm_resume");
			// Only the newest banner line matters, since earlier lines still say shown; Trim drops
			// trailing whitespace such as a carriage return.
			Assert.EndsWith ("Top: loaded, hidden", Lines (p, "AdMob banner").Last ().Trim ());
			for (int death = 1; death <= 3; death++) {
				Die (p);
				Assert.Contains ("page DeadPage", p.Show ());
				// The output keeps every line, so this is false after deaths 1 and 2 and true
				// after the third, meaning the interstitial first appears on the third death.
				Assert.Equal (death == 3, p.Out.Contains ("interstitial displayed at Default"));
				if (death < 3) {
					p.Do ("click _uibtm_replay", "click _uibtm_resume");
				}
			}
			// With the scene's own music instead of the SoundManager's, the ad mutes it, then gives it back.
			Sound_ own = new GameObject ("own").AddComponent<Sound_> ();
			// The new component shares the scene sound list, so the ad acts on this object's Bgm.
			own._list = Sound_.sound._list;
			p.Do ("wait 0.1", "click _uibtm_bonus", "click _uibtm_acceptSpecialAds");
			Assert.Contains ("Vungle: a 15 s video ad plays", p.Out);
			Assert.Contains ("button _uibtm_getfinishSpecialAds", p.Show ());
			Assert.False (own.Bgm.mute);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void AdTestScreenShowsEachResult ()
	{
		using (Play p = new Play ()) {
			p.Launch (2);
			Assert.Contains ("text TestAds: LoadStoreSuccessCallback", p.Show ());
			// Each pair is a button to tap and the result text it must produce; the trailing
			// newline added below makes the match exact rather than a prefix.
			string[][] cases = {
				new[] { "Show Chartboost", "didClose : Boostchart" },
				new[] { "Show Vungle", "didComplete : Vungle" },
				new[] { "Facebook Login", "didLogin" },
				new[] { "Facebook Share", "didShare" },
			};
			foreach (string[] c in cases) {
				p.Do ("click " + c [0]);
				Assert.Contains ("text TestAds: " + c [1] + "\n", p.Show ());
			}
			// Rating takes two taps, one to open the prompt and RATED to confirm.
			p.Do ("click RateUs", "click RATED");
			Assert.Contains ("text TestAds: didRate", p.Show ());
			p.NoExceptions ();
		}
	}

	[Fact]
	public void RemindersScheduledAndPushTokenPostedWithItsCookie ()
	{
		using (PushServer server = new PushServer ())
		using (Play p = new Play ()) {
			p.Launch ();
			string[] reminders = Lines (p, "Notification in ");
			// 30 reminders, the first at 86400 s (one day) and the thirtieth at 2592000 s (30
			// days).
			Assert.Equal (30, reminders.Length);
			Assert.Equal ("Notification in 86400 s: Come back and jump! - We miss you. Come back and beat your best score.", reminders [0]);
			Assert.StartsWith ("Notification in 2592000 s:", reminders [29]);
			// The cancel line must come before the first scheduled reminder in the output.
			Assert.True (p.Out.IndexOf ("Notifications cancelled") < p.Out.IndexOf (reminders [0]));
			// The launch posts its token to the Config's address before a test can point it elsewhere,
			// so the plug-in registers the device again with the request pointed at the stand-in.
			Func<int, string> post = n => {
				// Pointing the settings at the local server before re-registering makes the token
				// request go there.
				FenroRoSettings.instance.RequestTokenUrl = server.Url;
				GoogleCloudMessageService.instance.RgisterDevice (FenroRoSettings.instance.SenderId);
				p.Do ("wait 0.5");
				// The output holds every registration so far, so Last picks the device id from
				// this call; the server must print it under the n-th token.
				server.WaitFor ("Token " + n + ": " + Regex.Matches (p.Out, "device (\\w+) registered").Last ().Groups [1].Value);
				return PlayerPrefs.GetString ("Cookie");
			};
			// The first post gets a fresh cookie from the server, which ends up in PlayerPrefs
			// under Cookie.
			string cookie = post (1);
			Assert.Matches ("^session=\\w+$", cookie);
			// Next launch: the kept cookie goes back with the token, so the server keeps the session.
			p.Launch ();
			// After a second launch, the second post returns the same cookie.
			Assert.Equal (cookie, post (2));
			p.NoExceptions ();
		}
	}

	[Fact]
	public void SettingsFromConfigAndGameEditor ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 3);
			// The ad unit, sender id, request address and notification title come from Config, and
			// Review_Head comes from Game_Editor.
			Assert.Contains ("AdMob banner ca-app-pub-0000000000000000/0000000001 ", p.Out);
			Assert.Matches ("Cloud messaging: device \\w+ registered for sender 100000000001", p.Out);
			Assert.Contains ("Request : http://127.0.0.1:8765/push/", p.Out);
			Assert.Contains ("Notification in 86400 s: Come back and jump! - We miss you.", p.Out);
			Assert.Equal ("Enjoying the game?", PlayerPrefs.GetString ("Review_Head"));
			p.Do ("click _uibtm_start", "click _uibtm_resume");
			Die (p);
			p.Do ("click _uibtm_bonus");
			string page = p.Show ();
			// The bonus page's head and body labels carry the Free token texts.
			Assert.Contains ("label _uiLabelHead: Free token\nlabel _uiLabelData: Watch a short video to get a free token.", page);
			p.NoExceptions ();
		}
	}

	// ---- rules ----

	[Fact]
	public void FriendsPost_TiesOnceNeverSelfEndsAtTop ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 3);
			p.Do ("click _uibtm_FACEBOOKLOGIN");
			// A hand-built board: A 50, B 20, C 20, the player's own id at 15 and D 10.
			FB_instan._fbDatalist.Clear ();
			foreach (string f in new[] { "1 A 50", "2 B 20", "3 C 20", FB.UserId + " Me 15", "4 D 10" }) {
				string[] v = f.Split (' ');
				FB_instan._fbDatalist.Add (new _fbData { id = v [0], name = v [1], score = int.Parse (v [2]) });
			}
			FB_BarBeat_point beat = FB_instan.FB.FBP;
			// initfriendpost must run after the list is filled so it sees these entries.
			beat.initfriendpost ();
			List<string> shown = new List<string> ();
			// From a 0 start the running totals are 9, 10, 15, 20, 20, 20, 50 and 60: 10 ties D,
			// 15 ties only the player (never shown), the three calls at 20 show C, then B, then
			// nothing, 50 reaches A, and at 60 no one is left.
			foreach (int add in new[] { 9, 1, 5, 5, 0, 0, 30, 10 }) {
				int before = beat.transform.childCount;
				manager.mg.UI.AddPoint (add);
				// Reads the label of the first child added during this call, or "-" when none was
				// added.
				shown.Add (beat.transform.childCount > before ? beat.transform.GetChild (before).GetChild (0).GetComponent<UILabel> ().text : "-");
			}
			Assert.Equal (new[] { "-", "D", "-", "C", "B", "-", "A", "-" }, shown);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void FacebookFriend_CreateModelReadsUserAndScore ()
	{
		// The ids come as a string and a number and the scores as an integer and a decimal, so
		// conversion covers both forms.
		List<object> data = (Json.Deserialize ("{\"data\":[{\"user\":{\"id\":\"7\",\"name\":\"Ann\"},\"score\":12},"
			+ "{\"user\":{\"id\":8,\"name\":\"Bo\"},\"score\":3.0}]}") as Dictionary<string, object>) ["data"] as List<object>;
		FacebookFriend[] friends = FacebookFriend.CreateModel (data).Cast<FacebookFriend> ().ToArray ();
		Assert.Equal (new[] { "7 Ann 12", "8 Bo 3" }, friends.Select (f => f.id + " " + f.name + " " + f.score));
		// The picture address is built from the friend's id.
		Assert.Equal ("https://graph.facebook.com/8/picture", friends [1].image_profile);
		Assert.Empty (FacebookFriend.CreateModel (new List<object> ()));
		List<object> noUser = new List<object> { new Dictionary<string, object> { { "score", 1L } } };
		// An entry with no user key makes CreateModel throw rather than skip it.
		Assert.Throws<KeyNotFoundException> (() => FacebookFriend.CreateModel (noUser));
	}

	[Fact]
	public void APIRequest_GetPostAndCookie ()
	{
		using (PushServer server = new PushServer ())
		using (Play p = new Play ()) {
			p.Launch ();
			// Clearing prefs drops any cookie kept from launch, so the first GET comes back with a
			// new one.
			PlayerPrefs.DeleteAll ();
			Dictionary<string, string> query = new Dictionary<string, string> { { "a", "1" }, { "b", "x y" } };
			// A GET with parameters puts them in the address; with no cookie kept, the server gives one.
			WWW get = Done (APIRequest.CreateWWW (APIRequestType.GET, server.Url, query));
			// Parameters are appended as a query with the space encoded as '+'.
			Assert.Equal (server.Url + "?a=1&b=x+y", get.url);
			Assert.True (get.responseHeaders.ContainsKey ("SET-COOKIE"));
			// WaitForRequest keeps the first part of SET-COOKIE.
			List<APIResponse> answers = new List<APIResponse> ();
			FenroRoSettings.instance.RequestTokenUrl = server.Url;
			// Request calls answers.Add with its result; the wait below lets that answer arrive.
			new RequestTokenAPIRequest { token = "tok-1" }.Request (answers.Add);
			p.Do ("wait 0.5");
			server.WaitFor ("Token 1: tok-1");
			Assert.True (answers.Single ().success);
			string cookie = PlayerPrefs.GetString ("Cookie");
			Assert.Matches ("^session=\\w+$", cookie);
			// POST and plain GET send the cookie back (no new one); a GET with parameters does not.
			WWW post = Done (APIRequest.CreateWWW (APIRequestType.POST, server.Url.TrimEnd ('/'), "push", new Dictionary<string, string> { { "token", "tok-2" } }));
			Assert.Equal (server.Url.TrimEnd ('/') + "/push", post.url);
			server.WaitFor ("Token 2: tok-2");
			Assert.False (post.responseHeaders.ContainsKey ("SET-COOKIE"));
			// A POST without a body also sends the cookie back and gets none.
			Assert.False (Done (APIRequest.CreateWWW (APIRequestType.POST, server.Url)).responseHeaders.ContainsKey ("SET-COOKIE"));
			Assert.True (Done (APIRequest.CreateWWW (APIRequestType.GET, server.Url, query)).responseHeaders.ContainsKey ("SET-COOKIE"));
			// An unreachable server: the answer carries the error, the cookie stays.
			FenroRoSettings.instance.RequestTokenUrl = "http://127.0.0.1:1/push/";
			new RequestTokenAPIRequest { token = "tok-3" }.Request (answers.Add);
			p.Do ("wait 0.5");
			// answers[1] is the second answer, the one from the failing request.
			Assert.False (answers [1].success);
			Assert.NotNull (answers [1].error);
			Assert.Equal (cookie, PlayerPrefs.GetString ("Cookie"));
			p.NoExceptions ();
		}
	}

	/// <summary>
	/// Polls isDone for up to 10 s and fails the test if the request has not finished.
	/// </summary>
	static WWW Done (WWW www)
	{
		Assert.True (SpinWait.SpinUntil (() => www.isDone, 10000));
		return www;
	}

	[Fact]
	public void FenroRoSettings_TakesTheRowWhoseBundleIdHoldsTheBuildsId ()
	{
		// Two note lines, a header, then rows whose Bundle ID cell may list several ids; the Other
		// row's RateUsUrl also contains com.example.jumper, so matching any column would pick the
		// wrong row.
		string config = "notes\nnotes\nname\tBundle ID\tGCM Sender ID\tRateUsUrl\tLocalNotificationTitle\n"
			+ "Jumper\tcom.example.jumper, com.example.jumper.hd\t222\tmarket://jumper\tJumper title\n"
			+ "Other\tcom.example.other\t111\tmarket://details?id=com.example.jumper\tOther title";
		using (new ResourceText ("Config/Config", config))
		using (Play p = new Play ()) {
			p.Launch ();
			Assert.Matches ("registered for sender 222\n", p.Out);
			Assert.Contains ("Notification in 86400 s: Jumper title - ", p.Out);
			FenroRoSettings s = FenroRoSettings.instance;
			Assert.Equal ("Jumper market://jumper", s.Name + " " + s.RateUsUrl);
			// No AdMob column in this header, so the unit id keeps this default.
			Assert.Equal ("YOUR_ADMOB_UNIT_ID", s.AdMobUnitID);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void LoadGameset_KeyHashValueLinesIntoPrefs ()
	{
		// A line without '#' is skipped, "SpecialAds_Head#Free#token" keeps only "Free", and the
		// empty line writes no empty key.
		using (new ResourceText ("Game_Editor", "Review_Head#Hello there\nno hash on this line\nSpecialAds_Head#Free#token\n\nReview_Data#Rate us"))
		using (Play p = new Play ()) {
			p.Launch ();
			Assert.Equal ("Hello there|Free|Rate us", PlayerPrefs.GetString ("Review_Head") + "|" + PlayerPrefs.GetString ("SpecialAds_Head") + "|" + PlayerPrefs.GetString ("Review_Data"));
			Assert.False (PlayerPrefs.HasKey ("no hash on this line"));
			Assert.False (PlayerPrefs.HasKey (""));
			p.NoExceptions ();
		}
	}

	/// <summary>The push server stand-in (stubs/PushServer), built once and run as its own process on a free port.</summary>
	sealed class PushServer : IDisposable
	{
		/// <summary>
		/// Lazy runs Build only for the first server of the test process; later servers reuse the
		/// built program.
		/// </summary>
		static readonly Lazy<string> program = new Lazy<string> (Build);
		readonly Process process;
		readonly List<string> lines = new List<string> ();
		public readonly string Url;

		public PushServer ()
		{
			// Port 0 lets the OS pick a free port, which is read and released before the server
			// process takes it.
			TcpListener free = new TcpListener (IPAddress.Loopback, 0);
			free.Start ();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop ();
			Url = "http://127.0.0.1:" + port + "/";
			process = Start (program.Value, port.ToString ());
			// The handler runs on another thread, so lines is locked; a null line at end of stream
			// is kept as "".
			process.OutputDataReceived += (s, e) => {
				lock (lines) {
					lines.Add (e.Data ?? "");
				}
			};
			process.BeginOutputReadLine ();
			// The constructor returns only once the server says it is listening.
			WaitFor ("Push server listening");
		}

		public void WaitFor (string line)
		{
			// Matches by prefix against every line printed so far, so a line seen before this call
			// still counts; gives up after 20 s.
			Assert.True (SpinWait.SpinUntil (() => {
				lock (lines) {
					return lines.Any (l => l.StartsWith (line));
				}
			}, 20000), "push server did not print: " + line);
		}

		static Process Start (params string[] args)
		{
			// Output is redirected so the lines can be read, which needs UseShellExecute off.
			ProcessStartInfo info = new ProcessStartInfo ("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
			foreach (string a in args) {
				info.ArgumentList.Add (a);
			}
			return Process.Start (info);
		}

		static string Build ()
		{
			string dir = AppContext.BaseDirectory;
			// Walks up from the test binaries until a folder holds stubs/PushServer; TrimEnd stops
			// GetDirectoryName from returning the same folder for a path ending in '/'.
			while (!Directory.Exists (Path.Combine (dir, "stubs", "PushServer"))) {
				dir = Path.GetDirectoryName (dir.TrimEnd ('/'));
			}
			string project = Path.Combine (dir, "stubs", "PushServer");
			using (Process build = Start ("build", project, "-nologo", "-v", "q")) {
				// Reading the output to its end before WaitForExit stops a full pipe from blocking
				// the build.
				build.StandardOutput.ReadToEnd ();
				build.WaitForExit ();
				Assert.Equal (0, build.ExitCode);
			}
			return Path.Combine (project, "bin", "Debug", "net10.0", "PushServer.dll");
		}

		public void Dispose ()
		{
			// Kill(true) also ends any child processes of the server.
			process.Kill (true);
			process.WaitForExit ();
			process.Dispose ();
		}
	}

	/// <summary>A text asset of the game's Resources replaced for one test, then put back as it was.</summary>
	internal sealed class ResourceText : IDisposable
	{
		readonly string file;
		readonly string saved;
		readonly DateTime written;

		public ResourceText (string path, string text)
		{
			// The asset is the .txt file under Resources beside the test binaries.
			file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			saved = File.ReadAllText (file);
			// The write time is saved so that Dispose restores it along with the text.
			written = File.GetLastWriteTimeUtc (file);
			File.WriteAllText (file, text);
		}

		public void Dispose ()
		{
			File.WriteAllText (file, saved);
			File.SetLastWriteTimeUtc (file, written);
		}
	}
}
