/*
 * Builds and advances a vertical stack of stage objects for a jump game. InitState destroys the
 * previous stack, creates countgen regular stages plus one final stage, each 5 units above the
 * last, and randomizes which of three boxes per stage are hidden and what each holds. NextState
 * moves CountState forward and pans the View camera to the new stage. KeepItemThis applies a
 * picked item's effect, and the win item runs EndWave2, which tears the stack down, raises
 * difficulty and rebuilds with more stages. The static fields are read by other scripts, and Start
 * must run before InitState because it loads the difficulty values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class manager : MonoBehaviour
{

	/// <summary>
	/// Set in Start; methods here also reach the controller and UI through it.
	/// </summary>
	public static manager mg;

	public Controller Ctr;
	public UIGAME UI;
	public btm_click bc;
	public mission_ mission;

	/// <summary>
	/// Index into _StateList of the current stage; InitState resets it to 0 and NextState
	/// increments it.
	/// </summary>
	public static int CountState = 0;
	public static List<State> _StateList = new List<State> ();
	/// <summary>
	/// True while a wave is in play; it gates camera panning in NextState and death in
	/// checkDropDead, and EndWave2 clears it during the wave change.
	/// </summary>
	public static bool inited = false;

	/// <summary>
	/// Number of regular stages per wave; it starts at con_CountStateStart and grows by
	/// con_CountState_Ins after each checkpoint.
	/// </summary>
	public static int countgen = 0;
	/// <summary>
	/// Makes Home read missions and load editor data only on its first call.
	/// </summary>
	public static bool loading =  false;

	public Background_Manager BM;
	public GameObject Porp_stans;
	public GameObject RootGame;
	public GameObject View;
	public GameObject StatePrefabs;
	public Transform postStartStan;
	public GameObject StateBoxLastPrefabs;
	public GameObject _mydearPrefabs;

	public GameObject[] ItemImage;

	public Sprite[] BoxImage;
	public Sprite[] BoxNormal;
	public Sprite[] BoxBlock;
	public Sprite[] BoxLost;
	public Sprite BoxRandom;

	GameObject stateLast;

	/// <summary>
	/// Places stage n at y = 5*(n+1) under RootGame and appends it to _StateList, so its list index
	/// equals n. CountCanClick caps how many boxes may get a ball or bomb: with no hidden box the
	/// first two hazards are kept and a third becomes Null, and each hidden box lowers the cap by
	/// one.
	/// </summary>
	private void setState (GameObject state,int n)
	{
		int CountCanClick = 2;
		Vector3 post = Vector3.zero;
		post.y += 5 * (n+1);
		state.transform.position = post;
		state.transform.parent = RootGame.transform;
		State st = state.GetComponent<State> ();
		st.MyIndex = n;
		_StateList.Add (st);
		// Only stages 0 to 5 play the show animation, staggered by 0.1 s each, so stage 3 starts
		// after 0.3 s.
		if (n <= 5) {
			st.StartAnimation_Show (n * 0.1f);
		}

		// The final stage gets no hidden boxes and no items.
		if (!st.Last) {

			bool[] CanClick = { true, true, true };

			//Gen Block Lost
			if (Random.Range (0, 100) < con_Block_Lost_Lv1) {
				int j = Random.Range (0, 3);
				st.stateObj [j].gameObject.SetActive (false);
				CanClick [j] = false;
				CountCanClick--;
			}

			// This roll may pick the box already hidden, and then nothing more changes, so at most
			// two boxes end up hidden.
			if (Random.Range (0, 100) < con_Block_Lost_Lv2) {
				int j = Random.Range (0, 3);
				if (st.stateObj [j].gameObject != null && CanClick [j]) {
					st.stateObj [j].gameObject.SetActive (false);
					CountCanClick--;
				}
				CanClick [j] = false;
			}

			//Init Box
			st.isCkilck = CanClick;

			// The loop fills all three boxes, hidden ones included.
			for (int i = 0; i < 3; i++) {
				//init Item Here

				ItemType it = ItemType.Null;

				// gen runs from 0 to con_change_ - 1. Values 0 and 1 give a hazard and 2 gives a
				// bonus item, both replacing the coin roll. With con_change_ = 10, that is a
				// hazard 2 times in 10, an item roll 1 time in 10, and the coin result otherwise.
				int gen = Random.Range (0, con_change_);

				if (Random.Range (0, 100) < con_change_coin) {
					it = ItemType.Coin;
				}

				if (gen == 0 || gen == 1) {
					it = ItemType.BallKicky;
					if (Random.Range (0, 100) < con_change_boom) {
						it = ItemType.Boom;
					}

					// Once the cap is used up, the hazard becomes Null, and the counter keeps
					// falling below zero.
					if (CountCanClick <= 0) {
						it = ItemType.Null;
					}

					CountCanClick--;
				}
				if (gen == 2) {
					int ran = Random.Range (0, 3);
					if (ran == 0) {
						it = ItemType.SuperGumpany;
					}
					if (ran == 1) {
						it = ItemType.Armor;
					}
					if (ran == 2) {
						it = ItemType.Null;
					}
				}

				st.stateObj [i].InitBox (n, it);
			}

		}
	}

	/// <summary>
	/// Clears the old stages, then builds regular stages at indices 0 to Gen_CountState - 1 and the
	/// final stage at index Gen_CountState. It then starts stage 0 and pans View to it over 0.6 s.
	/// With Gen_CountState 0, the final stage is the only one and becomes stage 0.
	/// </summary>
	public void InitState (int Gen_CountState)
	{
		inited = true;
		UI.ConsloeInput.SetActive (true);
		int count = 0;

		desAllState ();

		for (int i = 0; i < Gen_CountState; i++) {
			GameObject state = GameObject.Instantiate (StatePrefabs) as GameObject;
			setState (state, i);
			count++;
		}

		stateLast = GameObject.Instantiate (StateBoxLastPrefabs) as GameObject;
		// Last must be set before setState so that it skips box setup for this stage.
		stateLast.GetComponent<State> ().Last = true;
		setState (stateLast, count);

		CountState = 0;
		_StateList [0].Init ();
		Vector3 pos = _StateList [CountState].gameObject.transform.position;
		iTween.MoveTo (View, pos, 0.6f);
		// Missions are rechecked at the start of each wave.
		mission_.mission.CheckEvent ();
	}

	IEnumerator initst ()
	{
		yield return new WaitForSeconds (2f);
		_StateList [0].Init ();
	}

	/// <summary>
	/// The static list outlives each wave, so it is emptied after destroying its objects to avoid
	/// holding destroyed stages.
	/// </summary>
	void desAllState ()
	{
		if (_StateList.Count != 0) {
			for (int i = 0; i < _StateList.Count; i++) {
				Destroy (_StateList [i].gameObject);
			}
		}
		_StateList.Clear ();
	}

	/// <summary>
	/// Past the last index, only the counter grows. The camera target's x is the midpoint of the
	/// new and previous stage's x, so x 2 and x 4 give 3. Any running iTween on View is removed
	/// first so that two moves do not run at once.
	/// </summary>
	public void NextState (float CameraMove)
	{
		CountState++;

		if (CountState < _StateList.Count) {
			_StateList [CountState].Init ();
			Vector3 pos = _StateList [CountState].gameObject.transform.position;
			pos.x = (pos.x + _StateList [CountState - 1].gameObject.transform.position.x) / 2;

			if (inited) {
				if (View.GetComponent<iTween> () != null) {
					Destroy (View.GetComponent<iTween> ());
				}
				iTween.MoveTo (View, pos, CameraMove);
				BM.Move_Bg (CameraMove);
			}
		}
	}

	/// <summary>
	/// Static fields keep their values for the life of the app, so they are reset here. Difficulty
	/// values are copied into instance fields, which EndWave2 then raises without changing
	/// _data_confix.
	/// </summary>
	void Start ()
	{
		mg = this;
		countgen = _data_confix.con_CountStateStart;
		inited = false;
		_StateList.Clear ();
		UI.ConsloeInput.SetActive (false);
		con_Block_Lost_Lv1 = _data_confix.con_Block_Lost_Lv1;
		con_Block_Lost_Lv2 = _data_confix.con_Block_Lost_Lv2;
		con_change_ = _data_confix.con_change_;
		con_change_coin = _data_confix.con_change_coin;
		con_change_boom = _data_confix.con_change_boom;
	}

	/// <summary>
	/// Hide, coin and bomb chances are percentages, and con_change_ is the size of the gen range in
	/// setState.
	/// </summary>
	int con_Block_Lost_Lv1;
	int con_Block_Lost_Lv2;
	int con_change_;
	int con_change_coin;
	int con_change_boom;

	public GameObject[] ground_ex;

	private bool ClockCam;

	public GameObject effect_dead;
	public GameObject effect_boom;
	public GameObject effect_boomHit;
	public GameObject effect_hit;
	public GameObject effect_point;
	public GameObject effect_live;
	public GameObject effect_jump;

	public void Home()
	{
		if (!loading) {
			mission_.mission.readMission ();
			_data_editor.LoadData ();
			loading = true;
		}
		UI._TokenShow (true);
	}

	/// <summary>
	/// When no wave is in play, this resets points, picks three missions, and pauses if the
	/// mission_checkbox pref is 0. reborn also goes through this method.
	/// </summary>
	public void Play ()
	{
		if (!inited) {
			UI.AddPoint (0);
			mission_.mission.selectMission ();
			if (PlayerPrefs.GetInt ("mission_checkbox") == 0) {
				bc.Btm_onPause ();
			}
		}
		UI.TokenBar.gameObject.SetActive (false);
		OpenPage_.op.GamePlay.SetActive (true);
		InitState (countgen);
		_AsdFuntion.ads.ShowAdmod(false);
	}

	/// <summary>
	/// Puts the controller back at the origin in idle, kinematic, with no gravity and its collider
	/// off. It adds one life, then calls Play, which rebuilds the wave from stage 0.
	/// </summary>
	public void reborn ()
	{
		mission_.Event_Keeper (MISSION_Keeper.getReborn);
		Ctr._anim.GetComponent<TweenRotation> ().enabled = false;
		Ctr._anim.Play ("idle");
		mg.Ctr._anim.gameObject.transform.rotation = Quaternion.identity;
		mg.Ctr.JumpFinish ();
		mg.Ctr.gameObject.GetComponent<CircleCollider2D> ().enabled = false;
		mg.Ctr.gameObject.rigidbody2D.gravityScale = 0;
		mg.Ctr.gameObject.rigidbody2D.isKinematic = true;
		mg.Ctr.gameObject.transform.position = Vector3.zero;
		mg.UI.CheckLive (+1);
		mg.Ctr.isDead = false;
		mg.Ctr.isCanJump = true;
		mg.Ctr.gameObject.transform.localScale = Vector3.one;
		Play ();
	}

	/// <summary>
	/// NextState has already advanced CountState, so a drop kills only when it is the stage just
	/// left; CountState 4 matches index 3.
	/// </summary>
	public void checkDropDead (int indexCheck)
	{
		if (CountState - 1 == indexCheck) {
			Debug.Log ("Dead!!!!!!!!!!!");
			if (inited) {
				Ctr.DeadNow ();
			}
		}
	}

	/// <summary>
	/// Event_Keeper counts a mission event up, and Event_Keeper_DES resets the matching "no
	/// collect" count to zero when that item is taken.
	/// </summary>
	public void KeepItemThis (ItemType item)
	{
		if (item == ItemType.Null) {
			mg.UI.AddPoint (0);
		}

		if (item == ItemType.Coin) {
			mg.UI.AddPoint (_data_editor.ins_point);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_point);
			mg._Effect (mg.effect_point, Ctr.gameObject.transform.position);
			mission_.Event_Keeper (MISSION_Keeper.keepStar);
			mission_.Event_Keeper_DES (MISSION_Keeper.nokeepStar);
		}
		if (item == ItemType.Live) {
			mg.UI.CheckLive (1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Lover);
			mg.UI.AddPoint (_data_confix.con_pointMydear);
			mg._Effect (mg.effect_live, Ctr.gameObject.transform.position);
			mg.UI.MessageGame ("[000000]Ohh!! My Dear <3 Thank for Lover [FF69B4]+1 Lifepoint[-] and [228B22]" + _data_confix.con_pointMydear + " point[-][-]", messagetype.live);
			mission_.Event_Keeper (MISSION_Keeper.keepMydear);
		}
		if (item == ItemType.SuperGumpany) {
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_PickItem);
			Controller.Ctr.StartSuperGumpany ();
			mission_.Event_Keeper (MISSION_Keeper.keepitemSuper);
			mission_.Event_Keeper_DES (MISSION_Keeper.nokeepitemSuper);
			mission_.Event_Keeper_DES (MISSION_Keeper.nokeepitem);
		}
		if (item == ItemType.Armor) {
			Controller.Ctr.StartArmor ();
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_PickItem);
			mission_.Event_Keeper (MISSION_Keeper.keepitemDef);
			mission_.Event_Keeper_DES (MISSION_Keeper.nokeepitemDef);
			mission_.Event_Keeper_DES (MISSION_Keeper.nokeepitem);
		}
		if (item == ItemType.BallKicky) {
			mg.UI.CheckLive (-1);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Hit);
			mg._Effect (mg.effect_boomHit, Ctr.gameObject.transform.position);
			// The spike mission counts only a ball hit that leaves exactly zero lives.
			if(mg.UI.MyLive == 0){
				mission_.Event_Keeper (MISSION_Keeper.keepHitobs);
			}
		}
		if (item == ItemType.Boom) {
			mg.UI.CheckLive (-3);
			Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Boom);
			mg._Effect (mg.effect_boom, Ctr.gameObject.transform.position);
			mission_.Event_Keeper (MISSION_Keeper.keepBoomObs);
		}
		if (item == ItemType.win) {
			StartCoroutine (EndWave2 ());
		}

	}

	/// <summary>
	/// Gives the checkpoint bonus and clears inited so that drops neither kill nor pan the camera.
	/// It clears the boxes of the two stages below the final one and waits 2 s before destroying
	/// all stages and resetting positions. After another 0.5 s it raises difficulty, rebuilds with
	/// more stages, and re-enables input 0.5 s later.
	/// </summary>
	IEnumerator  EndWave2 ()
	{
		Sound_.sound.Play (Sound_.sound._list._sound_Sfx_CheckPoint);
		mission_.Event_Keeper (MISSION_Keeper.keepCheckpoint);
		mg.UI.AddPoint (_data_confix.con_pointEndWave);
		mg.UI.MessageGame ("[000000]Yippyyy! on the Checkpoint Get Bonus [228B22]" + _data_confix.con_pointEndWave + " point[-] [-]", messagetype.checkpoint);
		Ctr._anim.SetBool ("happy", true);
		Ctr._anim.Play ("happy");
		BM.Move_Bg (0.1f);
		Porp_stans.SetActive (false);
		inited = false;
		UI.ConsloeInput.SetActive (false);

		for (int i = 0; i < 3; i++) {
			// Count - 1 is the final stage, so Count - 2 and Count - 3 are the last two regular
			// stages.
			if (_StateList [_StateList.Count - 2].stateObj [i] != null) {
				_StateList [_StateList.Count - 2].stateObj [i].DesMe ();
			}
			if (_StateList [_StateList.Count - 3].stateObj [i] != null) {
				_StateList [_StateList.Count - 3].stateObj [i].DesMe ();
			}
		}
		yield return new WaitForSeconds (2);
		desAllState ();
		Ctr.gameObject.transform.position = postStartStan.position;
		View.gameObject.transform.position = postStartStan.position;


		yield return new WaitForSeconds (0.5f);
		countgen += _data_confix.con_CountState_Ins;
		// Hide chances gain 10 while below 80, so 75 becomes 85. con_change_ shrinks toward 8,
		// which makes hazards more frequent, the coin chance falls toward 40, and the bomb chance
		// rises toward 65.
		if (con_Block_Lost_Lv1 < 80) {
			con_Block_Lost_Lv1 += 10;
		}
		if (con_Block_Lost_Lv2 < 80) {
			con_Block_Lost_Lv2 += 10;
		}
	
		if (con_change_ > 8) {
			con_change_--;
		}
		if (con_change_coin > 40) {
			con_change_coin--;
		}
		if (con_change_boom < 65) {
			con_change_boom++;
		}
		InitState (countgen);

		yield return new WaitForSeconds (0.5f);
		Ctr._anim.SetBool ("happy", false);
		UI.ConsloeInput.SetActive (true);
	}

	/// <summary>
	/// Spawns the pickup 10 units left or right of center and 4 units below the current stage, or
	/// at y 0 when there are no stages.
	/// </summary>
	public void creMydear ()
	{
		float postF = 0;
		if (_StateList.Count != 0) {
			postF = _StateList [CountState].gameObject.transform.position.y;
			postF -= 4;
		}
		Vector3 post = Vector3.zero;
		if (Random.Range (0, 2) == 0) {
			post = new Vector3 (-10, postF, 0);
		} else {
			post = new Vector3 (10, postF, 0);
		}
		GameObject gen = GameObject.Instantiate (_mydearPrefabs, post, Quaternion.identity) as GameObject;
		gen.GetComponent<_mydear> ().InitMe ();

	}

	/// <summary>
	/// Each effect copy is destroyed 3 s after it spawns.
	/// </summary>
	public void _Effect (GameObject obj, Vector3 post)
	{
		GameObject gen = GameObject.Instantiate (obj, post, Quaternion.identity) as GameObject;
		Destroy (gen, 3);
	}

}
