/*
 * Reads mission definitions from a tab-separated text resource and picks one easy, one normal and
 * one hard mission with different keys for each game. Progress is kept in a static counter array
 * indexed by MISSION_Keeper. Game code raises the counters through the static Event_Keeper and
 * Event_Keeper_DES. CheckEvent compares each active mission's counter with its target and fires
 * _OnFisnishMission once per mission. readMission must run before selectMission.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionData
{
	public string _key;
	public int _value;
	public missiontype _missiontype;
	public string _description;
	public bool _finish;
	public bool _ShowValueMeOnly;
	public MISSION_Keeper mk; 
	
	/// <summary>
	/// The copy is shallow, but every field is a value type or string, so marking a copy finished
	/// leaves MissionDataList unchanged.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
}

public class mission_ : MonoBehaviour
{

	/// <summary>
	/// Every parsed line in file order; the three difficulty lists hold indices into this list.
	/// </summary>
	public static List<MissionData> MissionDataList = new List<MissionData> ();
	/// <summary>
	/// Copies of the current game's missions, in easy, normal, hard order.
	/// </summary>
	public static List<MissionData> MissionActiveList = new List<MissionData>();

	public static mission_ mission;



	/// <summary>
	/// Indices of lines whose third column is "easy"; the normal and hard lists below work the same
	/// way.
	/// </summary>
	public static List<int> easymission = new List<int> ();
	
	public static List<int> normailmission = new List<int> ();

	public static List<int> hardmission = new List<int> ();


	void Start ()
	{
		mission = this;
		

	}

	/// <summary>
	/// Each line holds key, target, difficulty and description, separated by tabs. Fewer than four
	/// columns or a non-numeric target throws. A difficulty other than easy, normal or hard keeps
	/// the line in MissionDataList but in no pick list.
	/// </summary>
	public void readMission ()
	{
		
		easymission.Clear ();

		normailmission.Clear ();
		
		hardmission.Clear ();

		MissionDataList.Clear ();
		TextAsset t = (TextAsset)Resources.Load ("mission");

		// Only the end of the whole text is trimmed, so "a\t1\teasy\tx\nb\t2\thard\ty\n" becomes
		// two lines and a final newline adds no empty line.
		string[] tt = t.text.TrimEnd ('\r', '\n').Split ('\n');

		for (int i = 0; i < tt.Length; i++) {

			MissionData m = new MissionData ();

			string[] s = tt [i].Split ('\t');
			
			m._key = s[0];
			m._value = System.Convert.ToInt32( s[1]);
			
			
			if (s[2] == "easy") {
				easymission.Add (i);
				m._missiontype = missiontype.easy;
			}
			if (s[2] == "normal") {
				normailmission.Add (i);
				m._missiontype = missiontype.normal;
			}
			if (s[2] == "hard") {
				hardmission.Add (i);
				m._missiontype = missiontype.hard;
			}

			m._description = s[3];

			MissionDataList.Add(m);

		}
	
	}


	/// <summary>
	/// Draws a random easy mission, then redraws normal and then hard until each key differs from
	/// those already picked. This needs at least one normal and one hard mission whose keys allow
	/// such a choice, or the loops keep redrawing.
	/// </summary>
	public void selectMission ()
	{
		MissionAutoshowFinish = false;
		ClarDataMission ();

		MissionActiveList.Clear ();

		int EA = Random.Range (0, easymission.Count);
		bool EaB = false;
		int NA = 0;

		while (!EaB) {
			NA = Random.Range (0, normailmission.Count);
			if(MissionDataList[easymission [EA]]._key != MissionDataList [normailmission[NA]]._key)
			{
				EaB = true;
			}
		}

		bool HaB = false;
		// This first draw is always replaced inside the loop.
		int HA = Random.Range(0, hardmission.Count);

		while (!HaB) {
			HA = Random.Range (0, hardmission.Count);
			if(MissionDataList[easymission [EA]]._key != MissionDataList [hardmission[HA]]._key &&
			   MissionDataList[normailmission [NA]]._key != MissionDataList [hardmission[HA]]._key)
			{
				HaB = true;
			}
		}

		// Copies are stored so that setting _finish and mk never touches the loaded definitions.
		MissionData E = (MissionData)MissionDataList [easymission [EA]].Clone ();
		MissionData N = (MissionData)MissionDataList [normailmission [NA]].Clone ();
		MissionData H = (MissionData)MissionDataList [hardmission [HA]].Clone ();

		MissionActiveList.Add (E);
		MissionActiveList.Add (N);
		MissionActiveList.Add (H);


		// Counters were just cleared, so only a target of 0 or less, or a final score already
		// reached, finishes here.
		CheckEvent ();

	}

	public static bool MissionAutoshowFinish;


	/// <summary>
	/// One counter per MISSION_Keeper value cast to int, so every value used must be below 30.
	/// </summary>
	public static int[] KeepCounts = new int[30];

	public void ClarDataMission ()
	{
		for (int i = 0; i < KeepCounts.Length; i++)
		{
			KeepCounts[i] = 0;
		}
	}

	/// <summary>
	/// Only increments; a target reached here is noticed on the next CheckEvent call.
	/// </summary>
	public static void Event_Keeper (MISSION_Keeper MK)
	{
		KeepCounts [(int)MK] ++;
	}
	
	public static void Event_Keeper_DES (MISSION_Keeper MK)
	{
		KeepCounts [(int)MK] = 0;
	}



	void Update ()
	{
	}

	public EventDelegate _OnFisnishMission;
	/// <summary>
	/// Set just before _OnFisnishMission runs so its handlers can read which mission finished.
	/// </summary>
	public static MissionData Mission_finishNow;
	/// <summary>
	/// Keys with no case are never tracked or finished.
	/// </summary>
	public void CheckEvent ()
	{
		// Maps each key to its counter, stores that in mk, and finishes the mission once the count
		// reaches _value; "star" with value 5 finishes on the fifth keepStar event.
		for(int i = 0; i < MissionActiveList.Count;i++)
		{
			MissionData m =  MissionActiveList[i];
			switch(m._key)
			{
			case "lover":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepMydear;
					if (KeepCounts [(int)MISSION_Keeper.keepMydear] >= m._value) { FinishMission (i); }
					break;
				}
			case "star":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepStar;
					if (KeepCounts [(int)MISSION_Keeper.keepStar] >= m._value) { FinishMission (i); }
					break;
				}
			case "jump":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSum;
					if (KeepCounts [(int)MISSION_Keeper.blockSum] >= m._value) { FinishMission (i); }
					break;
				}
			case "checkpoint":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepCheckpoint;
					if (KeepCounts [(int)MISSION_Keeper.keepCheckpoint] >= m._value) { FinishMission (i); }
					break;
				}
			case "block_norm":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockNormal;
					if (KeepCounts [(int)MISSION_Keeper.blockNormal] >= m._value) { FinishMission (i); }
					
					break;
				}
			case "block_weak":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockLost;
					if (KeepCounts [(int)MISSION_Keeper.blockLost] >= m._value) { FinishMission (i); }
					break;
				}
			case "block_what":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockRandom;
					if (KeepCounts [(int)MISSION_Keeper.blockRandom] >= m._value) { FinishMission (i); }
					break;
				}
			case "block_strong":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockStone;
					if (KeepCounts [(int)MISSION_Keeper.blockStone] >= m._value) { FinishMission (i); }
					break;
				}
			case "shield_collect":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepitemDef;
					if (KeepCounts [(int)MISSION_Keeper.keepitemDef] >= m._value) { FinishMission (i); }
					break;
				}
			case "shield_use":
				{
					MissionActiveList[i].mk = MISSION_Keeper.getHitbyDef;
					if (KeepCounts [(int)MISSION_Keeper.getHitbyDef] >= m._value) { FinishMission (i); }
					break;
				}
			case "power_collect":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepitemSuper;
					if (KeepCounts [(int)MISSION_Keeper.keepitemSuper] >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_left":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSumL;
					if (KeepCounts [(int)MISSION_Keeper.blockSumL] >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_center":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSumC;
					if (KeepCounts [(int)MISSION_Keeper.blockSumC] >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_right":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSumR;
					if (KeepCounts [(int)MISSION_Keeper.blockSumR] >= m._value) { FinishMission (i); }
					break;
				}
			case "reborn":
				{
					MissionActiveList[i].mk = MISSION_Keeper.getReborn;
					if (KeepCounts [(int)MISSION_Keeper.getReborn] >= m._value) { FinishMission (i); }
					break;
				}
			case "dead_spike":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepHitobs;
					if (KeepCounts [(int)MISSION_Keeper.keepHitobs] >= m._value) { FinishMission (i); }
					break;
				}
			case "dead_drop":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepDropDead;
					if (KeepCounts [(int)MISSION_Keeper.keepDropDead] >= m._value) { FinishMission (i); }
					break;
				}
			case "dead_bomb":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepBoomObs;
					if (KeepCounts [(int)MISSION_Keeper.keepBoomObs] >= m._value) { FinishMission (i); }
					break;
				}
			case "final_score":
				{
					MissionActiveList[i].mk = MISSION_Keeper.keepFinalPoint;
					MissionActiveList[i]._ShowValueMeOnly = true;
					// final_score compares the live point total instead of a counter, so
					// manager.mg and its UI must already exist.
					if (manager.mg.UI.MyPoint >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_left_Con":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSumL_Con;
					if (KeepCounts [(int)MISSION_Keeper.blockSumL_Con] >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_center_Con":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSumC_Con;
					if (KeepCounts [(int)MISSION_Keeper.blockSumC_Con] >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_right_Con":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSumR_Con;
					if (KeepCounts [(int)MISSION_Keeper.blockSumR_Con] >= m._value) { FinishMission (i); }
					break;
				}
			case "Jump_shuffle":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSum_Shuffle;
					if (KeepCounts [(int)MISSION_Keeper.blockSum_Shuffle] >= m._value) { FinishMission (i); }
					break;
				}
			case "jump_safe":
				{
					MissionActiveList[i].mk = MISSION_Keeper.blockSum_Safe;
					if (KeepCounts [(int)MISSION_Keeper.blockSum_Safe] >= m._value) { FinishMission (i); }
					break;
				}
			case "no_collect_star":
				{
					MissionActiveList[i].mk = MISSION_Keeper.nokeepStar;
					if (KeepCounts [(int)MISSION_Keeper.nokeepStar] >= m._value) { FinishMission (i); }
					break;
				}
			case "no_collect_power":
				{
					MissionActiveList[i].mk = MISSION_Keeper.nokeepitemSuper;
					if (KeepCounts [(int)MISSION_Keeper.nokeepitemSuper] >= m._value) { FinishMission (i); }
					break;
				}
			case "no_collect_shield":
				{
					MissionActiveList[i].mk = MISSION_Keeper.nokeepitemDef;
					if (KeepCounts [(int)MISSION_Keeper.nokeepitemDef] >= m._value) { FinishMission (i); }
					break;
				}
			case "no_collect_item":
				{
					MissionActiveList[i].mk = MISSION_Keeper.nokeepitem;
					if (KeepCounts [(int)MISSION_Keeper.nokeepitem] >= m._value) { FinishMission (i); }
					break;
				}
			default:

				break;


			}

		}
	}


	/// <summary>
	/// The _finish guard fires the event once per mission per game, although CheckEvent keeps
	/// finding the target met; the new copies from selectMission start unfinished.
	/// </summary>
	void FinishMission (int N)
	{

			if (!MissionActiveList [N]._finish){
				MissionActiveList [N]._finish = true;
				Mission_finishNow = MissionActiveList[N];
				_OnFisnishMission.Execute();
			}
	}

}
