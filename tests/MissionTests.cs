/*
 * Tests the mission rules against a launched scene: the mission file read into MissionDataList and
 * split into tier index lists; selectMission choosing one easy, one normal and one hard mission
 * with distinct keys and cleared counters; and CheckEvent finishing a mission only when its own
 * keeper count reaches its value. Each test launches scene 1 and then drives the static mission_
 * lists and KeepCounts directly, so the assertions read the same shared state the game code uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mission rules: reading the mission file, picking one per tier, counting toward each key.</summary>
public class MissionTests
{
	/// <summary>
	/// Builds a mission in memory with its description set to its key; the tier defaults to easy so
	/// the keeper table can use it for every key.
	/// </summary>
	static MissionData Mission (string key, int value, missiontype tier = missiontype.easy)
	{
		return new MissionData { _key = key, _value = value, _missiontype = tier, _description = key };
	}

	[Fact]
	public void ReadMissionGivesTheFileLinesAndTiers ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 1);
			// Launching reads the mission file; the test compares each parsed entry with the
			// tab-separated fields of the copy in the test output's Resources folder.
			string[] lines = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Resources", "mission.txt"));
			Assert.Equal (lines.Length, mission_.MissionDataList.Count);
			for (int i = 0; i < lines.Length; i++) {
				string[] f = lines [i].Split ('\t');
				MissionData m = mission_.MissionDataList [i];
				// Fields are key, value, tier name and description, in that order; the tier is
				// compared by the enum's name, so the file's third field must spell a missiontype
				// exactly.
				Assert.Equal (new object[] { f [0], int.Parse (f [1]), f [2], f [3] }, new object[] { m._key, m._value, m._missiontype.ToString (), m._description });
				// Any tier text other than easy or normal is looked up in the hard list.
				List<int> tier = f [2] == "easy" ? mission_.easymission : f [2] == "normal" ? mission_.normailmission : mission_.hardmission;
				Assert.Contains (i, tier);
			}
			// Together with the Contains check above, the sum means each line index sits in
			// exactly one tier list.
			Assert.Equal (lines.Length, mission_.easymission.Count + mission_.normailmission.Count + mission_.hardmission.Count);
			// A file saved with a newline at its end reads the same.
			using (new ServicesTests.ResourceText ("mission", string.Join ("\n", lines) + "\n")) {
				// ResourceText from ServicesTests swaps the mission text only inside this block;
				// relaunching with a trailing newline must not add an empty mission.
				p.Launch (1, 1);
			}
			Assert.Equal (lines.Length, mission_.MissionDataList.Count);
			p.NoExceptions ();
		}
	}

	[Fact]
	public void SelectMissionPicksOnePerTierWithThreeKeysAndFreshCounters ()
	{
		using (Play p = new Play ()) {
			p.Launch (1, 1);
			HashSet<string> seen = new HashSet<string> ();
			for (int i = 0; i < 60; i++) {
				// i % 28 walks counters 0 to 27, dirtying one before each selection, so a
				// selection that failed to clear the counters would be caught.
				mission_.KeepCounts [i % 28] = 5;
				mission_.mission.selectMission ();
				List<MissionData> a = mission_.MissionActiveList;
				Assert.Equal (new[] { missiontype.easy, missiontype.normal, missiontype.hard }, a.Select (m => m._missiontype));
				Assert.Equal (3, a.Select (m => m._key).Distinct ().Count ());
				Assert.All (mission_.KeepCounts, c => Assert.Equal (0, c));
				seen.UnionWith (a.Select (m => m._key));
			}
			// Sixty random picks are expected to reach every distinct key in the file; this rests
			// on the seed fixed by Launch (1, 1).
			Assert.Equal (mission_.MissionDataList.Select (m => m._key).Distinct ().Count (), seen.Count);
			// Marking an active mission finished must not show in MissionDataList, so the active
			// entries are separate objects from the file's.
			mission_.MissionActiveList [0]._finish = true;
			Assert.DoesNotContain (mission_.MissionDataList, m => m._finish);

			// Keys shared between tiers: only one choice per tier keeps the three keys apart.
			mission_.MissionDataList.Clear ();
			// Six missions at indexes 0 to 5: easy holds only jump, normal holds jump or star, and
			// hard holds star, jump or lover.
			mission_.MissionDataList.AddRange (new[] { Mission ("jump", 1), Mission ("jump", 2, missiontype.normal), Mission ("star", 2, missiontype.normal),
				Mission ("star", 3, missiontype.hard), Mission ("jump", 3, missiontype.hard), Mission ("lover", 3, missiontype.hard) });
			mission_.easymission.Clear ();
			mission_.easymission.Add (0);
			mission_.normailmission.Clear ();
			mission_.normailmission.AddRange (new[] { 1, 2 });
			mission_.hardmission.Clear ();
			mission_.hardmission.AddRange (new[] { 3, 4, 5 });
			// Only one assignment keeps the keys apart: easy must be jump, so normal must be star,
			// and hard must be lover. Twenty rounds check that the selection never settles for a
			// repeated key.
			for (int i = 0; i < 20; i++) {
				mission_.mission.selectMission ();
				Assert.Equal ("jump star lover", string.Join (" ", mission_.MissionActiveList.Select (m => m._key)));
			}
		}
	}

	/// <summary>Each key the game can pick, with the event that the game counts for it.</summary>
	[Fact]
	public void CheckEventCountsEachKeyOnItsOwnKeeper ()
	{
		// Each row pairs a mission key with the MISSION_Keeper name that counts it; "unknown -"
		// has no keeper because "-" fails Enum.TryParse, so that mission must never finish.
		string[] table = {
			"lover keepMydear", "star keepStar", "jump blockSum", "checkpoint keepCheckpoint", "block_norm blockNormal",
			"block_weak blockLost", "block_what blockRandom", "block_strong blockStone", "shield_collect keepitemDef",
			"shield_use getHitbyDef", "power_collect keepitemSuper", "Jump_left blockSumL", "Jump_center blockSumC",
			"Jump_right blockSumR", "reborn getReborn", "dead_spike keepHitobs", "dead_drop keepDropDead",
			"dead_bomb keepBoomObs", "Jump_left_Con blockSumL_Con", "Jump_center_Con blockSumC_Con",
			"Jump_right_Con blockSumR_Con", "Jump_shuffle blockSum_Shuffle", "jump_safe blockSum_Safe",
			"no_collect_star nokeepStar", "no_collect_power nokeepitemSuper", "no_collect_shield nokeepitemDef",
			"no_collect_item nokeepitem", "final_score keepFinalPoint", "unknown -"
		};
		using (Play p = new Play ()) {
			p.Launch (1, 1);
			List<string> finished = new List<string> ();
			foreach (string row in table) {
				string key = row.Split (' ') [0];
				MISSION_Keeper k;
				bool kept = Enum.TryParse (row.Split (' ') [1], out k);
				mission_.MissionActiveList.Clear ();
				mission_.MissionActiveList.Add (Mission (key, 3));
				mission_.mission.ClarDataMission ();
				manager.mg.UI.MyPoint = 0;
				for (int i = 0; i < mission_.KeepCounts.Length; i++) {
					// The mission's own counter starts at 0 and every other counter at 9, above
					// its value of 3, so finishing on the first CheckEvent would mean the key read
					// a foreign counter.
					mission_.KeepCounts [i] = kept && i == (int)k ? 0 : 9;
				}
				mission_.mission.CheckEvent ();
				Assert.False (mission_.MissionActiveList [0]._finish, key + " finished by other counters");
				// Three events toward a value of 3: the mission must still be open at counts 0, 1
				// and 2, checked before each event, and be finished after the third.
				for (int i = 0; i < 3 && kept; i++) {
					Assert.False (mission_.MissionActiveList [0]._finish, key + " finished early");
					// The final-score key is fed by points through AddPoint, with MyPoint reset to
					// 0 above, instead of through Event_Keeper.
					if (k == MISSION_Keeper.keepFinalPoint) {
						manager.mg.UI.AddPoint (1);
					} else {
						mission_.Event_Keeper (k);
					}
					mission_.mission.CheckEvent ();
				}
				Assert.True (kept == mission_.MissionActiveList [0]._finish, key + " not finished by " + k);
				if (kept) {
					// A finished mission records its keeper in mk and becomes Mission_finishNow as
					// the same object, not a copy.
					Assert.Equal (k, mission_.MissionActiveList [0].mk);
					Assert.Same (mission_.MissionActiveList [0], mission_.Mission_finishNow);
				}
			}
		}
	}
}
