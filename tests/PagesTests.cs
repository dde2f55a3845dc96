/*
 * Plays whole runs through the host's commands to check what follows a death: the reborn offer and
 * its rising cost, the countdown to the dead page, the interstitial ads and review page that
 * follow the dead and play counters, the timed bonus-token video, sharing, pause and app
 * backgrounding, and buying upgrades with tokens. Run, Die and EndRun form the shared path: Run
 * launches on a saved game and starts a run, Die keeps jumping into losing lanes until the
 * controller is dead, and EndRun refuses reborn so the run ends. Assertions read the host's screen
 * text, the captured console output and the prefs the game saved.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Death, the dead page, the review, pause and the upgrades, played through the host's commands.</summary>
public class PagesTests
{
	/// <summary>Launches scene 1 on a saved game holding these prefs, and starts a run past the mission board.</summary>
	internal static Play Run (Play p, int seed = 4, string prefs = "")
	{
		// The saved game always sets the first-time flag, so the tutorial is skipped; prefs is
		// spliced in as further JSON members and must begin with a comma.
		return RunTests.Run (p, seed, "{\"fristtime\":\"1\"" + prefs + "}");
	}

	/// <summary>Jumps into a missing lane, or onto a plain box that drops under the character, until it dies.</summary>
	static void Die (Play p)
	{
		// At most twenty jumps, stopping as soon as the controller is dead; the assert after the
		// loop fails the test if twenty are not enough.
		for (int i = 0; i < 20 && !Controller.Ctr.isDead; i++) {
			State_Box[] row = manager._StateList [manager.CountState].stateObj;
			// A lane whose box is inactive has nothing to land on, so it is tried first.
			int lane = Array.FindIndex (row, b => !b.gameObject.activeSelf);
			if (lane < 0) {
				// Otherwise the first normal box holding an item at or before Coin in ItemType
				// order; Math.Max turns "none found" (-1) into lane 0.
				lane = Math.Max (0, Array.FindIndex (row, b => b._Boxtype == BoxType.normal && b.Item.itemtype <= ItemType.Coin));
			}
			// q, w and e jump to lanes 0, 1 and 2.
			p.Do ("qwe" [lane].ToString ());
		}
		Assert.True (Controller.Ctr.isDead);
	}

	/// <summary>Dies and closes the reborn page without paying, which ends the run.</summary>
	static string EndRun (Play p)
	{
		Die (p);
		// The 1.5 s wait lets the reborn page come up before its close button is clicked.
		p.Do ("wait 1.5", "click reborn_close");
		return p.Show ();
	}

	static int Count (Play p, string what)
	{
		// Counts over the whole captured output, which only grows, so the loop below compares
		// counts taken before and after each run.
		return Regex.Matches (p.Out, Regex.Escape (what)).Count;
	}

	/// <summary>
	/// The line logged when an interstitial is shown; counting it tells how many ads were shown.
	/// </summary>
	const string Interstitial = "Chartboost: interstitial displayed at Default";

	[Fact]
	public void DeathOffersRebornThenCountsDownToDeadReviewAndAdPages ()
	{
		using (Play p = new Play ()) {
			// With seed 4, w, w, e and a 1.5 s wait leave the reborn page up; the first reborn
			// costs 1 token.
			Run (p).Do ("w", "w", "e", "wait 1.5");
			Assert.Contains ("label rebornCost: 1", p.Show ());
			p.Do ("click reborn_confirm");
			Assert.False (Controller.Ctr.isDead);
			// Paying it leaves 4 tokens and restarts the character from row 0.
			Assert.Equal (4, _data_character.token);
			Assert.Equal (0, manager.CountState);
			Die (p);
			p.Do ("wait 1.5");
			string reborn = p.Show ();
			// A second death in the same run raises the cost to 2.
			Assert.Contains ("label rebornCost: 2", reborn);
			Assert.DoesNotContain ("page DeadPage", reborn);
			// Left alone for 5 more seconds the offer counts down to the dead page, which shows
			// the best score and has saved it as TOPPOINT.
			p.Do ("wait 5");
			string dead = p.Show ();
			Assert.Contains ("page DeadPage", dead);
			Assert.Contains ("label _uiLabelBesePoint: 2*", dead);
			Assert.Equal (2, PlayerPrefs.GetInt ("TOPPOINT"));
			// Deaths 2 to 5 each replay and end a run without reborn; only the third brings an
			// interstitial, and the fifth shows the review page instead of the dead page.
			for (int death = 2; death <= 5; death++) {
				int ads = Count (p, Interstitial);
				p.Do ("click _uibtm_replay", "click _uibtm_resume");
				Assert.Contains ("page " + (death == 5 ? "ReviewPage" : "DeadPage"), EndRun (p));
				Assert.Equal (death == 3 ? ads + 1 : ads, Count (p, Interstitial));
			}
			Assert.Equal (2, PlayerPrefs.GetInt ("TOPPOINT"));
			p.NoExceptions ();
		}
	}

	[Fact]
	public void DeadPageBonusAdGivesTokenThenShareReplayHome ()
	{
		using (Play p = new Play ()) {
			// Refuses reborn and uses both share buttons; the output shows the posted text with
			// the score of 2 and the opened share link.
			Run (p).Do ("w", "w", "e", "wait 1.5", "click reborn_close", "click _uibtm_fb", "click _uibtm_tw");
			Assert.Contains ("Facebook post by Alex Player: Jumper | My Score: 2 |", p.Out);
			Assert.Contains ("OpenURL: https://twitter.com/intent/tweet?text=My+Score%3A+2", p.Out);
			p.Do ("click _uibtm_bonus");
			Assert.Contains ("label _uiLabelHead: Free token", p.Show ());
			// Clicking the bonus saves the next allowed time in datekeep about four hours ahead;
			// the range allows for time passing during the test.
			TimeSpan next = DateTime.Parse (PlayerPrefs.GetString ("datekeep")) - DateTime.Now;
			Assert.InRange (next.TotalHours, 3.9, 4);
			p.Do ("click _uibtm_acceptSpecialAds");
			Assert.Contains ("Vungle: a 15 s video ad plays", p.Out);
			// Finishing the video and waiting 2 s returns to the dead page without the bonus
			// button and with one token more, 6 in all.
			p.Do ("click _uibtm_getfinishSpecialAds", "wait 2");
			string dead = p.Show ();
			Assert.Contains ("page DeadPage", dead);
			Assert.DoesNotContain ("_uibtm_bonus", dead);
			Assert.Equal (6, _data_character.token);
			p.Do ("click _uibtm_replay");
			// Replay starts a fresh run with three lives and no points while the tokens are kept.
			Assert.Contains ("lives 3, points 0, tokens 6, row 0 of 41", p.Show ());
			p.Do ("click _uibtm_resume");
			EndRun (p);
			p.Do ("click _uibtm_home");
			Assert.Contains ("page StartPage", p.Show ());
			p.NoExceptions ();
		}
	}

	[Fact]
	public void ReviewAcceptedAndRatedNeverAsksAgain ()
	{
		using (Play p = new Play ()) {
			Run (p);
			// A play count of 4 makes the next ended run show the review page.
			GameState_.PlayCount = 4;
			Assert.Contains ("page ReviewPage", EndRun (p));
			p.Do ("click _uibtm_acceptReview");
			Assert.Contains ("Dialog: Rate Us - ", p.Out);
			Assert.Contains ("page DeadPage", p.Show ());
			// RATED opens the store link, removes the rate-us dialog and saves review as 1; after
			// that, another play count of 4 ends on the dead page.
			p.Do ("click RATED");
			Assert.Contains ("OpenURL: market://details?id=com.example.jumper", p.Out);
			Assert.Null (p.Find ("AndroidRateUsPopUp"));
			Assert.Equal (1, PlayerPrefs.GetInt ("review"));
			p.Do ("click _uibtm_replay", "click _uibtm_resume");
			GameState_.PlayCount = 4;
			Assert.Contains ("page DeadPage", EndRun (p));
			p.NoExceptions ();
		}
	}

	[Fact]
	public void PauseAndBackgroundStopTheGameUntilResumed ()
	{
		using (Play p = new Play ()) {
			// After the jump the game is paused for 3 s; time is stopped, so the character is not
			// dead yet, and only 1.5 s after resuming does it die.
			Run (p).Do ("w", "click btn_pause", "wait 3");
			Assert.Contains ("page PausePage", p.Show ());
			Assert.False (Controller.Ctr.isDead);
			p.Do ("click _uibtm_resume", "wait 1.5");
			Assert.True (Controller.Ctr.isDead);
			Assert.Contains ("button reborn_close", p.Show ());
			// Backgrounding the app stops the reborn countdown too: ten seconds later the dead
			// page has not come, and six seconds after resume it has.
			p.Do ("pause", "wait 10");
			string paused = p.Show ();
			Assert.Contains ("button reborn_close", paused);
			Assert.DoesNotContain ("page DeadPage", paused);
			p.Do ("resume", "wait 6");
			Assert.Contains ("page DeadPage", p.Show ());
			p.NoExceptions ();
		}
	}

	[Fact]
	public void UpgradeBoughtWithTokensRaisesItsValue ()
	{
		using (Play p = new Play ()) {
			// The upgrade menu lists six up buttons; the first, points per star, is at 1 and costs
			// 1 token.
			p.Launch (1, 4).Do ("click _uibtm_menu");
			string list = p.Show ();
			Assert.Equal (6, Regex.Matches (list, "button up").Count);
			Assert.Contains ("label text_name: Points per star: 1\nlabel text_tokenuse: 1 Token", list);
			// The purchase takes 1 token (5 to 4), saves shop_point_lv as 1 and shows the next
			// cost of 2.
			p.Do ("click up");
			Assert.Contains ("label text_name: Points per star: 2\nlabel text_tokenuse: 2 Token", p.Show ());
			Assert.Equal (4, _data_character.token);
			Assert.Equal (1, PlayerPrefs.GetInt ("shop_point_lv"));
			p.Do ("click btn_close", "click _uibtm_start", "click _uibtm_resume");
			// The bought level applies in the next run: q then e scores 2 points.
			Assert.Contains ("points 2", p.Do ("q", "e").Show ());
			p.NoExceptions ();
		}
	}

	/// <summary>
	/// Three cases: ads removed, review already given, and neither. Only the third shows an
	/// interstitial, and that ad death comes instead of the review page that a play count of 4
	/// would bring; DeadCount always steps by one modulo 3.
	/// </summary>
	[Theory]
	[InlineData (2, 0, ",\"removeads\":\"1\"", 0)]
	[InlineData (0, 4, ",\"review\":\"1\"", 0)]
	[InlineData (2, 4, "", 1)]
	public void DeadEvent_RemovedAdsAndGivenReviewAreNotShownAndAnAdDeathPutsOffTheReview (int deaths, int plays, string prefs, int ads)
	{
		using (Play p = new Play ()) {
			Run (p, 4, prefs);
			GameState_.DeadCount = deaths;
			GameState_.PlayCount = plays;
			Assert.Contains ("page DeadPage", EndRun (p));
			Assert.Equal (ads, Count (p, Interstitial));
			Assert.Equal ((deaths + 1) % 3, GameState_.DeadCount);
			p.NoExceptions ();
		}
	}

	[Theory]
	[InlineData (null, true)]
	[InlineData (-1, true)]
	[InlineData (60, false)]
	public void DeadPage_BonusShowsOnlyOnceTheKeptDateHasPassed (int? minutes, bool shown)
	{
		using (Play p = new Play ()) {
			// A kept date in the past, or none at all, shows the bonus button; a date an hour
			// ahead hides it.
			Run (p, 4, minutes == null ? "" : ",\"datekeep\":\"" + DateTime.Now.AddMinutes (minutes.Value) + "\"");
			Assert.Equal (shown, EndRun (p).Contains ("button _uibtm_bonus"));
		}
	}

	[Fact]
	public void Upgrade_CostsFollowTheLevelAndStopAtTheMaximum ()
	{
		using (Play p = new Play ()) {
			// Twelve tokens, points-per-star level 9 and lucky-box level 5 are written straight
			// into prefs before launch.
			File.WriteAllText (p.Prefs, "{\"fristtime\":\"1\",\"First\":\"1\",\"shop_token\":\"12\",\"shop_point_lv\":\"9\",\"shop_changeBlockbox_lv\":\"5\"}");
			p.Launch (1, 4).Do ("click _uibtm_menu");
			string before = p.Show ();
			Assert.Contains ("Points per star: 10\nlabel text_tokenuse: 10 Token\nbutton up\ntexture up: can", before);
			Assert.Contains ("Lucky box chance: 25%\nlabel text_tokenuse: 6 Token\nbutton up\ntexture up: can", before);
			// The first purchase pays 10 of the 12 tokens and reaches level 10, the maximum; the
			// second click on the same button does nothing, and the 2 tokens left cannot buy the
			// 6-token lucky box, whose button is then disabled.
			p.Do ("click up 1", "click up 1", "click up 2");
			string after = p.Show ();
			Assert.Contains ("Points per star: 11\nlabel text_tokenuse: Maximum Level\nbutton up (disabled)\ntexture up: full", after);
			Assert.Contains ("Lucky box chance: 25%\nlabel text_tokenuse: 6 Token\nbutton up (disabled)\ntexture up: cannot", after);
			Assert.Equal (2, _data_character.token);
			Assert.Equal (10, PlayerPrefs.GetInt ("shop_point_lv"));
			Assert.Equal (5, PlayerPrefs.GetInt ("shop_changeBlockbox_lv"));
			p.NoExceptions ();
		}
	}
}
