/*
 * Drives whole runs of scene 1 through the host to check start-up, the start page, movement,
 * items, the lover, the checkpoint and missions, and checks the row-generation, item and life
 * rules underneath by calling manager and its UI directly. Step plays one row as a reader of the
 * screen would, Until repeats it toward a goal, and Run writes prefs, launches and starts a run;
 * PagesTests builds on Run as well. RunRuleTests reads and writes manager's private odds fields by
 * reflection through Odds, so tests can force row generation to its extremes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Start-up, start page, a run, items, lover, checkpoint, missions.</summary>
public class RunTests
{
	/// <summary>
	/// Keys that jump to the left, centre and right lane of the next row, indexed by lane.
	/// </summary>
	static readonly string[] keys = { "q", "w", "e" };

	/// <summary>Jumps onto the next row as a player reading the screen would: the lane holding
	/// `want` or the lover, else a box without a hazard, a random box last.</summary>
	public static void Step (Play p, ItemType want = ItemType.Coin)
	{
		// Past the last row there is nothing to jump to, so the step only lets half a second pass.
		if (manager.CountState >= manager._StateList.Count) {
			p.Do ("wait 0.5");
			return;
		}
		State row = manager._StateList [manager.CountState];
		GameObject lover = p.Find ("mydear(Clone)");
		int best = 0, top = int.MinValue;
		for (int j = 0; j < 3; j++) {
			State_Box b = row.stateObj [j];
			ItemType it = b.Item.gameObject.activeSelf ? b.Item.itemtype : ItemType.Null;
			// Scores: missing box -100, the wanted item +50, ball or bomb -50, anything else 0; a
			// random box costs 10 more and a box within 3.5 units of the lover gains 20. Example:
			// want Coin with lanes [normal box with Coin, empty random box, missing] scores 50,
			// -10, -100, so q is pressed.
			int score = !b.gameObject.activeSelf ? -100 : it == want ? 50 : it == ItemType.BallKicky || it == ItemType.Boom ? -50 : 0;
			score -= b._Boxtype == BoxType.random ? 10 : 0;
			if (lover != null && (lover.transform.position - b.transform.position).magnitude < 3.5f) {
				score += 20;
			}
			// Strict > keeps the leftmost lane on ties, so a row of equal lanes is jumped with q.
			if (score > top) {
				top = score;
				best = j;
			}
		}
		p.Do (keys [best]);
	}

	/// <summary>Steps (going for `want`) until `done`; fails if that does not come.</summary>
	public static void Until (Play p, ItemType want, Func<bool> done, int steps = 60)
	{
		// Stops early once done, once the scene is no longer inited, or on death; the assert then
		// reports the goal and the screen.
		for (int i = 0; i < steps && !done () && manager.inited && !Controller.Ctr.isDead; i++) {
			Step (p, want);
		}
		Assert.True (done (), "not reached: " + want + "\n" + p.Show ());
	}

	public static Play Run (Play p, int seed, string prefs = "{\"fristtime\":\"1\"}")
	{
		// Overwrites the prefs, launches scene 1 on the seed and clicks start then resume to get
		// past the mission board.
		File.WriteAllText (p.Prefs, prefs);
		p.Launch (1, seed);
		p.Do ("click _uibtm_start", "click _uibtm_resume");
		return p;
	}

	static UIGAME UI { get { return manager.mg.UI; } }

	[Fact]
	public void FirstStartShowsTheTutorialLaterStartsShowTheStartPageAndPromo ()
	{
		using (Play p = new Play ()) {
			// played: false leaves prefs as {}, so the first launch shows the two tutorial tips
			// and no startup interstitial; the second launch shows the start page and the startup
			// ad.
			p.Launch (1, 1, played: false);
			Assert.Contains ("texture _uiImage_: tip_1", p.Show ());
			p.Do ("click _uibtm_next");
			Assert.Contains ("texture _uiImage_: tip_2", p.Show ());
			p.Do ("click _uibtm_close");
			Assert.Contains ("page StartPage", p.Show ());
			Assert.DoesNotContain ("interstitial displayed at Startup", p.Out);
			p.Launch (1, 1);
			Assert.Contains ("page StartPage", p.Show ());
			Assert.Contains ("Chartboost: interstitial displayed at Startup", p.Out);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void StartPageBestScoreSoundTogglesKeptMenuSwipeCreditsMoreApps ()
	{
		using (Play p = new Play ()) {
			File.WriteAllText (p.Prefs, "{\"fristtime\":\"1\",\"TOPPOINT\":\"1234\"}");
			p.Launch (1, 1);
			// The expected best score uses the same culture formatting with thousands separators
			// as the label.
			Assert.Contains ("label _uilabelBestPoint: " + 1234.ToString ("#,##0"), p.Show ());
			p.Do ("click _uibtm_sfx", "click _uibtm_bgm");
			// The toggles are saved: after a relaunch both read off and the music volume is 0.
			p.Launch (1, 1);
			string s = p.Show ();
			Assert.Contains ("texture _uibtm_sfx: sfx_off", s);
			Assert.Contains ("texture _uibtm_bgm: bgm_off", s);
			Assert.Equal (0f, SoundManager.soundManager.BGMAudioSource.volume);
			int heard = p.Out.Length;
			p.Do ("click _objMenuBtm");
			s = p.Show ();
			Assert.Contains ("label _uilabelHeader: MENU", s);
			Assert.Contains ("button btn_credit", s);
			Assert.DoesNotContain ("TextPlz", s);
			// With effects off the menu click makes no click sound; only output written after
			// heard is checked.
			Assert.DoesNotContain ("Sound: click", p.Out.Substring (heard));
			p.Do ("click _objMenuBtm");
			// A second click on the menu button switches back to the scoreboard.
			Assert.Contains ("label _uilabelHeader: SCOREBOARD", p.Show ());
			Assert.Contains ("label TextPlz", p.Show ());
			p.Do ("click _objMenuBtm", "click btn_credit");
			Assert.Contains ("label _uitext: Credits", p.Show ());
			p.Do ("click btn_close", "click _uibtm_more");
			Assert.Contains ("page StartPage", p.Show ());
			Assert.Contains ("Chartboost: more apps page displayed at Default", p.Out);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void RunShowsTheMissionBoardMovesByButtonsAndKeysAndFallsThroughAMissingLane ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 4);
			p.Do ("click _uibtm_start");
			string s = p.Show ();
			Assert.Contains ("page PausePage", s);
			for (int i = 0; i < 3; i++) {
				Assert.Contains ("label mission" + (i + 1) + ": " + mission_.MissionActiveList [i]._description, s);
			}
			p.Do ("click _uibtm_resume", "click btn_right");
			// btn_right lands at (5, 5); q then lands at (-5, 10), one row of 5 higher in the left
			// lane.
			Assert.Equal (new Vector3 (5, 5, 0), Controller.Ctr.transform.position);
			p.Do ("q");
			Assert.Equal (new Vector3 (-5, 10, 0), Controller.Ctr.transform.position);
			// The row ahead has no right box, so e falls through it, counting one keepDropDead
			// before the reborn offer.
			Assert.Contains ("row 3: L[normal, Null] C[random, Null] R--", p.Show ());
			p.Do ("e", "wait 1");
			Assert.True (Controller.Ctr.isDead);
			Assert.Equal (1, mission_.KeepCounts [(int)MISSION_Keeper.keepDropDead]);
			Assert.Contains ("button reborn_confirm", p.Show ());
			p.NoExceptions ();
		}
	}

	[Fact]
	public void ItemsCoinHighScoreSpikeShieldSuperJumpBomb ()
	{
		using (Play p = new Play ()) {
			// With a saved best of 1, reaching 2 points shows the high-score message.
			Run (p, 8, "{\"fristtime\":\"1\",\"TOPPOINT\":\"1\"}");
			Until (p, ItemType.Coin, () => UI.MyPoint >= 2);
			Assert.Contains ("label message: New High Score !", p.Show ());
			// A ball costs a life (3 to 2); with the shield on, the next ball is absorbed, counted
			// as getHitbyDef, and lives stay at 2.
			Until (p, ItemType.BallKicky, () => UI.MyLive == 2);
			Until (p, ItemType.Armor, () => Controller.Ctr.isArmor);
			Until (p, ItemType.BallKicky, () => mission_.KeepCounts [(int)MISSION_Keeper.getHitbyDef] == 1, 7);
			Assert.Equal (2, UI.MyLive);
			// A super jump carries the character seven rows ahead within two seconds.
			Until (p, ItemType.SuperGumpany, () => Controller.Ctr.isSpuperGumpanyCount);
			int row = manager.CountState;
			p.Do ("wait 2");
			Assert.Equal (row + 7, manager.CountState);
			// Super jumps move the camera in 0.1 s, so it is already over the row reached.
			Assert.Equal (manager._StateList [manager.CountState].transform.position.y, manager.mg.View.transform.position.y, 2);
			// A bomb takes every remaining life.
			Until (p, ItemType.Boom, () => Controller.Ctr.isDead);
			Assert.Equal (0, UI.MyLive);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void LoverAppearsAndIsCaughtForALifeAndPoints ()
	{
		using (Play p = new Play ()) {
			Run (p, 3).Do ("s");
			// After the s command the lover is on screen; one ball hit first leaves 2 lives, so
			// the life from catching the lover can show.
			Assert.NotNull (p.Find ("mydear(Clone)"));
			Step (p, ItemType.BallKicky);
			Assert.Equal (2, UI.MyLive);
			int points = UI.MyPoint;
			Until (p, ItemType.Live, () => mission_.KeepCounts [(int)MISSION_Keeper.keepMydear] == 1, 6);
			// Catching the lover counts keepMydear, brings lives back to 3, adds at least 20
			// points and removes the lover.
			Assert.Equal (3, UI.MyLive);
			Assert.InRange (UI.MyPoint, points + 20, points + 21);
			Assert.Contains ("+1 Lifepoint and 20 point", p.Show ());
			Assert.Null (p.Find ("mydear(Clone)"));
			p.NoExceptions ();
		}
	}

	[Fact]
	public void CheckpointGivesABonusThenAHarderLongerWave ()
	{
		using (Play p = new Play ()) {
			Run (p, 3);
			int points = 0;
			// The goal records the points on every step while the scene is inited, so the last
			// value kept is the total just before the 30-point checkpoint bonus.
			Until (p, ItemType.Coin, () => {
				if (manager.inited) {
					points = UI.MyPoint;
				}
				return !manager.inited;
			});
			Assert.Equal (points + 30, UI.MyPoint);
			Assert.Contains ("label message: Yippyyy! on the Checkpoint Get Bonus 30 point", p.Show ());
			// Three seconds later the next wave has 61 rows and the odds are hardened from their
			// starting values to those listed.
			p.Do ("wait 3");
			Assert.Contains ("row 0 of 61", p.Show ());
			Assert.Equal (new[] { 75, 55, 13, 44, 36 }, RunRuleTests.Odds ());
			Step (p);
			Assert.Equal (1, manager.CountState);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void MissionsCountedFinishedShownOnTheBoardsAndAllThreeGiveAToken ()
	{
		using (Play p = new Play ()) {
			// Seed 38 picks jump, block_norm and checkpoint as the three missions; block_norm's
			// goal is 15.
			p.Launch (1, 38);
			p.Do ("click _uibtm_start");
			Assert.Equal (new[] { "jump", "block_norm", "checkpoint" }, mission_.MissionActiveList.Select (m => m._key));
			Assert.Contains ("label progress2: Mission Collect :  0/15", p.Show ());
			p.Do ("click _uibtm_resume");
			Until (p, ItemType.Coin, () => mission_.MissionActiveList [0]._finish);
			Assert.Contains ("label message: Jump 10 times", p.Show ());
			p.Do ("space", "wait 2");
			int normal = mission_.KeepCounts [(int)MISSION_Keeper.blockNormal];
			p.Do ("click btn_pause");
			string s = p.Show ();
			// The first mission shows finished with its tick, and the second shows its current
			// blockNormal count out of 15.
			Assert.Contains ("label progress1: Mission Finish Get 10% Bonus Point", s);
			Assert.Contains ("texture tick1: done", s);
			Assert.Contains ("label progress2: Mission Collect :  " + normal + "/15", s);
			Assert.DoesNotContain ("tick2", s);
			p.Do ("click _uibtm_resume");
			// Reaching the checkpoint finishes the checkpoint mission; by then all three must be
			// finished.
			Until (p, ItemType.Coin, () => !manager.inited);
			p.Do ("wait 3");
			Assert.True (mission_.MissionActiveList.All (m => m._finish));
			p.Do ("w", "wait 2", "click reborn_close", "wait 1");
			Assert.Contains ("page DeadPage", p.Show ());
			// Three seconds after the dead page the token count rises from 5 to 6 and the third
			// tick shows, the reward for finishing all three missions.
			Assert.Equal (5, _data_character.token);
			p.Do ("wait 3");
			s = p.Show ();
			Assert.Equal (6, _data_character.token);
			Assert.Contains ("label Token_point: 6 T", s);
			Assert.Contains ("texture tick3: done", s);
			Assert.Contains ("button _uibtm_replay", s);
			p.NoExceptions ();
		}
	}
}

/// <summary>The rules the run rests on: row generation, lane targets, items, lives, checkpoint hardening.</summary>
public class RunRuleTests
{
	/// <summary>
	/// Names of manager's private int fields, in the order Odds reads and writes them.
	/// </summary>
	static readonly string[] odds = { "con_Block_Lost_Lv1", "con_Block_Lost_Lv2", "con_change_", "con_change_coin", "con_change_boom" };

	/// <summary>The scene manager's private row odds (lost-box chances, hazard window, coin and bomb chances); sets them when given.</summary>
	public static int[] Odds (params int[] set)
	{
		// Instance fields of the scene's manager.mg; given values are written in this order, and
		// fewer than five leave the rest unchanged.
		FieldInfo[] f = odds.Select (n => typeof(manager).GetField (n, BindingFlags.Instance | BindingFlags.NonPublic)).ToArray ();
		for (int i = 0; i < set.Length; i++) {
			f [i].SetValue (manager.mg, set [i]);
		}
		return f.Select (x => (int)x.GetValue (manager.mg)).ToArray ();
	}

	/// <summary>
	/// Each case forces the odds to an extreme and gives the expected items per row, indexed by the
	/// number of missing boxes minus minMissing. Example: lost1 and lost2 at 100 with coin at 100
	/// leave one or two boxes missing, whose items read "BallKicky Null Null" or all Null.
	/// </summary>
	[Theory]
	[InlineData (0, 0, 1, 100, 0, "BallKicky BallKicky Null", 0, 0)]
	[InlineData (0, 0, 1, 0, 100, "Boom Boom Null", 0, 0)]
	[InlineData (100, 0, 1, 0, 0, "BallKicky Null Null", 1, 1)]
	[InlineData (100, 100, 1, 100, 0, "BallKicky Null Null|Null Null Null", 1, 2)]
	[InlineData (0, 0, int.MaxValue, 100, 0, "Coin Coin Coin", 0, 0)]
	public void RowOddsAtTheirExtremes (int lost1, int lost2, int window, int coin, int boom, string items, int minMissing, int maxMissing)
	{
		using (Play p = new Play ()) {
			p.Launch (1, 7);
			Odds (lost1, lost2, window, coin, boom);
			// InitState (30) leaves 31 rows in the list; only the first 30 are checked.
			manager.mg.InitState (30);
			Assert.Equal (31, manager._StateList.Count);
			foreach (State row in manager._StateList.Take (30)) {
				// Items by the number of missing boxes: both lost rolls on one box leave a hazard slot.
				Assert.Equal (items.Split ('|') [row.isCkilck.Count (c => !c) - minMissing], string.Join (" ", row.stateObj.Select (b => b.Item.itemtype)));
				Assert.Equal (row.stateObj.Select (b => b.gameObject.activeSelf), row.isCkilck);
				Assert.InRange (row.isCkilck.Count (c => !c), minMissing, maxMissing);
			}
			p.NoExceptions ();
		}
	}

	/// <summary>
	/// Every pattern with at least one open lane, as read after Init: an open lane's target is its
	/// own box, and each missing lane's target is an open box, the same one for all missing lanes.
	/// </summary>
	[Theory]
	[InlineData ("TTT")]
	[InlineData ("FTT")]
	[InlineData ("TFT")]
	[InlineData ("TTF")]
	[InlineData ("FFT")]
	[InlineData ("FTF")]
	[InlineData ("TFF")]
	public void MissingLanesTargetAClickableLane (string lanes)
	{
		using (Play p = new Play ()) {
			p.Launch (1, 2);
			manager.mg.InitState (3);
			State row = manager._StateList [1];
			row.isCkilck = lanes.Select (c => c == 'T').ToArray ();
			row.Init ();
			Vector3[] boxes = row.stateObj.Select (b => b.Target.transform.position).ToArray ();
			Vector3[] targets = { TargetMover.Left, TargetMover.Center, TargetMover.Right };
			Vector3[] open = boxes.Where ((b, j) => row.isCkilck [j]).ToArray ();
			for (int j = 0; j < 3; j++) {
				if (row.isCkilck [j]) {
					Assert.Equal (boxes [j], targets [j]);
				} else {
					Assert.Contains (targets [j], open);
					Assert.Equal (targets [lanes.IndexOf ('F')], targets [j]);
				}
			}
			// The UI's lane flags follow isCkilck in left, centre, right order.
			Assert.Equal (row.isCkilck, new[] { manager.mg.UI.isCanLeft, manager.mg.UI.isCanCenter, manager.mg.UI.isCanRight });
		}
	}

	/// <summary>
	/// w jumps onto the centre box of row 0, whose kind is forced; the character is still alive at
	/// aliveAt and has fallen by deadAt, where 0 means the box never drops. A random box carries
	/// the character one row further, so CountState reaches 2.
	/// </summary>
	[Theory]
	[InlineData (BoxType.normal, 0.8f, 1.0f, "blockNormal")]
	[InlineData (BoxType.lost, 0.5f, 0.8f, "blockLost")]
	[InlineData (BoxType.block, 5f, 0f, "blockStone")]
	[InlineData (BoxType.random, 0.5f, 0f, "blockRandom")]
	public void BoxKindsDropUnderThePlayerOrMoveOn (BoxType kind, float aliveAt, float deadAt, string counted)
	{
		using (Play p = new Play ()) {
			RunTests.Run (p, 4);
			manager._StateList [0].stateObj [1]._Boxtype = kind;
			// FormattableString.Invariant writes the wait time with a dot whatever the current
			// culture.
			p.Do ("w", FormattableString.Invariant ($"wait {aliveAt - 0.5f}"));
			Assert.False (Controller.Ctr.isDead);
			Assert.Equal (kind == BoxType.random ? 2 : 1, manager.CountState);
			Assert.Equal (1, mission_.KeepCounts [(int)Enum.Parse<MISSION_Keeper> (counted)]);
			if (deadAt > 0) {
				p.Do (FormattableString.Invariant ($"wait {deadAt - aliveAt}"));
				Assert.True (Controller.Ctr.isDead);
			}
			p.NoExceptions ();
		}
	}

	/// <summary>
	/// Each case sets lives, shield and super jump, hands one item to KeepItemThis and after 0.1 s
	/// checks lives, points, death, flags and which keepers counted. Example: BallKicky on 1 life
	/// without a shield leaves 0 lives, death and keepHitobs; with a shield on 2 lives it keeps 2
	/// and counts getHitbyDef; a bomb during a super jump costs nothing but is still counted.
	/// </summary>
	[Theory]
	[InlineData (ItemType.Null, 2, false, false, 2, 0, "")]
	[InlineData (ItemType.Coin, 2, false, false, 2, 1, "keepStar")]
	[InlineData (ItemType.Live, 2, false, false, 3, 20, "keepMydear")]
	[InlineData (ItemType.Armor, 2, false, false, 2, 0, "keepitemDef")]
	[InlineData (ItemType.SuperGumpany, 2, false, false, 2, 0, "keepitemSuper")]
	[InlineData (ItemType.BallKicky, 2, false, false, 1, 0, "")]
	[InlineData (ItemType.BallKicky, 1, false, false, 0, 0, "keepHitobs")]
	[InlineData (ItemType.BallKicky, 2, true, false, 2, 0, "getHitbyDef")]
	[InlineData (ItemType.Boom, 3, false, false, 0, 0, "keepBoomObs")]
	[InlineData (ItemType.Boom, 3, false, true, 3, 0, "keepBoomObs")]
	public void ItemsWithShieldAndSuperJump (ItemType it, int lives, bool shield, bool super, int livesAfter, int points, string counted)
	{
		using (Play p = new Play ()) {
			RunTests.Run (p, 4);
			Controller c = Controller.Ctr;
			manager.mg.UI.MyLive = lives;
			c.isArmor = shield;
			c.isSpuperGumpanyCount = super;
			manager.mg.KeepItemThis (it);
			p.Do ("wait 0.1");
			Assert.Equal (livesAfter, manager.mg.UI.MyLive);
			Assert.Equal (points, manager.mg.UI.MyPoint);
			Assert.Equal (livesAfter == 0, c.isDead);
			Assert.Equal (shield || it == ItemType.Armor, c.isArmor);
			Assert.Equal (super || it == ItemType.SuperGumpany, c.isSpuperGumpanyCount);
			// Keepers not named in counted must stay at 0, so an item counts only its own keeper.
			foreach (string k in "keepStar keepMydear keepitemDef keepitemSuper keepHitobs keepBoomObs getHitbyDef".Split (' ')) {
				Assert.True (mission_.KeepCounts [(int)Enum.Parse<MISSION_Keeper> (k)] == (counted.Contains (k) ? 1 : 0), k);
			}
			p.NoExceptions ();
		}
	}

	/// <summary>
	/// CheckLive clamps: 2+5 gives 3, 3-1 gives 2, and 2-5 gives 0 and kills; the three life icons
	/// are white up to the lives left and black after.
	/// </summary>
	[Theory]
	[InlineData (2, 5, 3)]
	[InlineData (3, -1, 2)]
	[InlineData (2, -5, 0)]
	public void LivesStayBetweenZeroAndThreeAndZeroKills (int lives, int change, int after)
	{
		using (Play p = new Play ()) {
			RunTests.Run (p, 4);
			manager.mg.UI.MyLive = lives;
			manager.mg.UI.CheckLive (change);
			Assert.Equal (after, manager.mg.UI.MyLive);
			Assert.Equal (after == 0, Controller.Ctr.isDead);
			Assert.Equal (Enumerable.Range (0, 3).Select (k => k < after ? Color.white : Color.black), manager.mg.UI.Live.Select (t => t.color));
		}
	}

	/// <summary>
	/// An odd short of its limit (80, 85, 8, 40, 65) takes one step of +10, +10, -1, -1 and +1 and
	/// may pass it, so 75 becomes 85; an odd already at its limit stays.
	/// </summary>
	[Theory]
	[InlineData (new[] { 75, 79, 9, 41, 64 }, new[] { 85, 89, 8, 40, 65 })]
	[InlineData (new[] { 80, 85, 8, 40, 65 }, new[] { 80, 85, 8, 40, 65 })]
	public void CheckpointHardensTheOddsTowardTheirLimits (int[] before, int[] after)
	{
		using (Play p = new Play ()) {
			RunTests.Run (p, 4);
			Odds (before);
			// The win item counts as the checkpoint; three seconds later a 60-row wave is built,
			// leaving 61 rows in the list.
			manager.mg.KeepItemThis (ItemType.win);
			p.Do ("wait 3");
			Assert.Equal (60, manager.countgen);
			Assert.Equal (61, manager._StateList.Count);
			Assert.Equal (after, Odds ());
			p.NoExceptions ();
		}
	}
}
