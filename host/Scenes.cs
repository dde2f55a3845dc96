// What the Unity editor's scene files would hold, built in code: 0 intro, 1 game, 2 ads test,
// 3 inventory example. Objects, prefabs and Inspector values are wired as the scripts expect.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		// These indexes must agree with their users. _gotoLevelIndex, HomeScene and ReplayScene
		// all name 1, and Host.Show prints game state only while loadedLevel is 1.
		Engine.RegisterScene (0, Intro);
		Engine.RegisterScene (1, Game);
		Engine.RegisterScene (2, AdsTest);
		Engine.RegisterScene (3, Inventory);
	}

	// ---- building blocks ----

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject o = new GameObject (name);
		if (parent != null) {
			// The parent is set before the position, so x and y are local to the parent. Without a
			// parent the object is a root, and z is always 0.
			o.transform.parent = parent.transform;
		}
		o.transform.localPosition = new Vector3 (x, y, 0);
		return o;
	}

	static T Add<T> (GameObject parent, string name) where T : Component
	{
		// Every added component gets its own new child object named name, rather than going on
		// parent itself.
		return Obj (name, parent).AddComponent<T> ();
	}

	static GameObject Inactive (GameObject o)
	{
		o.SetActive (false);
		return o;
	}

	static GameObject Prefab (GameObject root)
	{
		Engine.MarkPrefab (root);
		return root;
	}

	static EventDelegate On (MonoBehaviour target, string method)
	{
		// Methods are bound by name, so each string below must match a method on the target's
		// script, for example "Init" on the shop page but "init" on most others.
		return new EventDelegate (target, method);
	}

	static UILabel Label (GameObject parent, string name, string text = "")
	{
		UILabel label = Add<UILabel> (parent, name);
		label.text = text;
		return label;
	}

	static UIButton Button (GameObject parent, string name, params EventDelegate[] onClick)
	{
		UIButton button = Add<UIButton> (parent, name);
		// Delegates run in the order given, so the dead page's bonus button runs setBonus before
		// _OnBonus.
		button.onClick.AddRange (onClick);
		return button;
	}

	static UIButton TexturedButton (GameObject parent, string name, params EventDelegate[] onClick)
	{
		UIButton button = Button (parent, name, onClick);
		// The texture goes on the button's own object, not on a child. That lets
		// GetComponent<UITexture> on the button find it, which the menu button below relies on.
		button.gameObject.AddComponent<UITexture> ();
		return button;
	}

	static Texture[] Textures (params string[] names)
	{
		Texture[] textures = new Texture[names.Length];
		for (int i = 0; i < names.Length; i++) {
			// These textures carry only a name, and that name is what Host.Show prints.
			textures [i] = new Texture { name = names [i] };
		}
		return textures;
	}

	static Sprite Sprite (string name)
	{
		return new Sprite { name = name };
	}

	static GameObject Effect (string name)
	{
		GameObject o = Obj (name);
		// Effects are sprite-only objects marked through Engine.MarkPrefab.
		o.AddComponent<SpriteRenderer> ();
		return Prefab (o);
	}

	static CircleCollider2D Collider (GameObject o, bool trigger, float radius)
	{
		CircleCollider2D c = o.AddComponent<CircleCollider2D> ();
		c.isTrigger = trigger;
		c.radius = radius;
		return c;
	}

	static T Page<T> (string name, string init, out GameObject root) where T : MonoBehaviour
	{
		root = Obj (name);
		T page = root.AddComponent<T> ();
		// Each page root pairs the page script with a _PageInitz, whose eventInitz calls the named
		// init method on that script.
		root.AddComponent<_PageInitz> ().eventInitz = On (page, init);
		return page;
	}

	/// <summary>A prefab whose first child holds a label and second a texture.</summary>
	static GameObject Bar (string name, string labelName)
	{
		GameObject bar = Obj (name);
		// The label is added first and the texture second; the child order the summary promises
		// comes from this order of calls.
		Label (bar, labelName);
		Add<UITexture> (bar, "picture");
		return Prefab (bar);
	}

	// ---- scene 0: intro ----

	static void Intro ()
	{
		GameObject intro = Obj ("Intro");
		_initstart init = intro.AddComponent<_initstart> ();
		init.playInfoVdo = true;
		init.screentype = ScreenOrientation.Portrait;
		init.Vdolifetime = 3;
		init.isShowClickConfirm = true;
		// Index 1 sends the intro on to the game scene.
		init._gotoLevelIndex = 1;
		GameObject loading = Obj ("loadingsc_obj", intro);
		loading.AddComponent<UIPanel> ();
		// The tap button lives inside the loading panel, which starts inactive, and clicking it
		// calls _initstart._goto.
		Button (loading, "tap", On (init, "_goto"));
		init.loadingsc_obj = Inactive (loading);
		GameObject mark = Obj ("loadingsc_mark", intro);
		Label (mark, "loading", "Loading...");
		init.loadingsc_mark = Inactive (mark);
	}

	// ---- scene 2: ads test ----

	static void AdsTest ()
	{
		GameObject o = Obj ("TestAds");
		// The TextMesh sits on the TestAds object itself, so Host.Show lists it as "text TestAds".
		o.AddComponent<TestAds> ().textMesh = o.AddComponent<TextMesh> ();
	}

	// ---- scene 3: inventory example ----

	static void Inventory ()
	{
		InvDatabase db = Obj ("ItemDatabase").AddComponent<InvDatabase> ();
		// Items are added in order, so Sword, Shield and Body Armour sit at positions 0, 1 and 2
		// of db.items.
		db.items.Add (new InvBaseItem { name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 });
		db.items.Add (new InvBaseItem { name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 1, maxItemLevel = 10 });
		db.items.Add (new InvBaseItem { name = "Body Armour", slot = InvBaseItem.Slot.Body, minItemLevel = 1, maxItemLevel = 10 });
		GameObject player = Obj ("Player");
		InvEquipment equipment = player.AddComponent<InvEquipment> ();
		player.AddComponent<EquipItems> ().itemIDs = new int[] { 0, 1 };
		Obj ("EquipRandom").AddComponent<EquipRandomItem> ().equipment = equipment;
		// Each slot gets one object, with a UILabel beside its UIEquipmentSlot, and all slots
		// share the player's InvEquipment.
		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body }) {
			GameObject o = Obj ("Slot" + slot);
			o.AddComponent<UILabel> ();
			UIEquipmentSlot s = o.AddComponent<UIEquipmentSlot> ();
			s.equipment = equipment;
			s.slot = slot;
		}
	}

	// ---- scene 1: the game ----

	static void Game ()
	{
		GameObject cam = Obj ("Main Camera");
		// The camera and its ScreenSetup share one object. mg.View points at it later, and
		// Host.Show reads its orthographicSize.
		cam.AddComponent<ScreenSetup> ().Cam = cam.AddComponent<Camera> ();

		GameObject gm = Obj ("GameManager");
		manager mg = gm.AddComponent<manager> ();
		mission_ mission = gm.AddComponent<mission_> ();
		GameState_ state = gm.AddComponent<GameState_> ();
		btm_click bc = gm.AddComponent<btm_click> ();
		_AsdFuntion ads = gm.AddComponent<_AsdFuntion> ();
		PlayPause_ playPause = gm.AddComponent<PlayPause_> ();

		GameObject sound = Obj ("Sound");
		Sound_ snd = sound.AddComponent<Sound_> ();
		snd.isUseSoundBGM_Continue = true;
		snd._list = sound.AddComponent<AudioList> ();
		// Reflection gives every public AudioList field a clip named after the field without
		// "_sound_Sfx_", so _sound_Sfx_click becomes click. This must run before bc.ClickBtm reads
		// _sound_Sfx_click.
		foreach (FieldInfo f in typeof(AudioList).GetFields ()) {
			f.SetValue (snd._list, new AudioClip { name = f.Name.Replace ("_sound_Sfx_", "") });
		}
		snd._sound_BGM = new AudioClip { name = "bgm" };
		snd.openSfx_Image = new Texture { name = "sfx_on" };
		snd.closeSfx_Image = new Texture { name = "sfx_off" };
		snd.openBgm_Image = new Texture { name = "bgm_on" };
		snd.closeBgm_Image = new Texture { name = "bgm_off" };
		bc.ClickBtm = snd._list._sound_Sfx_click;

		FB_BarBeat_point beat;
		// GameUI also builds the friend-beat holder and returns its script through beat, which the
		// Facebook object then receives.
		UIGAME ui = GameUI (bc, out beat);
		Obj ("Facebook").AddComponent<FB_instan> ().FBP = beat;

		// Play is reached from both state._OnPlay and bc.onPlay, and _onPause and _onResume are
		// reached from both btm_click and PlayPause_.
		mission._OnFisnishMission = On (ui, "missionFinishBar");
		state._CountShowRate = 5;
		state._CountShowAds = 3;
		state._isChangeRandomAsdEndPer = 30;
		state._OnHome = On (mg, "Home");
		state._OnPlay = On (ui, "Play");
		bc.isAccToloadAsdNow = true;
		// Home and Replay both load scene 1, which is this game scene itself.
		bc.HomeScene = 1;
		bc.ReplayScene = 1;
		bc.onPlay = On (ui, "Play");
		bc.onPause = On (ui, "_onPause");
		bc.onResume = On (ui, "_onResume");
		bc.onBonus = On (ui, "_onOpenAds");
		bc.onDes_Special = On (ui, "_onCloseAds");
		bc.onGetFinishConfirm_Special = On (ui, "_GetToken");
		bc.onAcc_Review = On (ui, "_onOpenReview");
		bc.onDes_Review = On (ui, "_onCloseReview");
		ads.AdsComplete = On (state, "_ASD_finish");
		ads.AdsFailToLoad = On (state, "_ASD_fail");
		ads.AdsClose = On (state, "_ASD_cancel");
		playPause.onExit = On (ui, "_onPause");
		playPause.onEnter = On (ui, "_onResume");

		mg.Ctr = Character ();
		mg.UI = ui;
		mg.bc = bc;
		mg.mission = mission;
		mg.BM = Background ();
		mg.Porp_stans = Obj ("Porp_stans");
		mg.RootGame = Obj ("RootGame");
		mg.View = cam;
		mg.postStartStan = Obj ("postStartStan").transform;
		mg.StatePrefabs = Row ("State", false);
		mg.StateBoxLastPrefabs = Row ("StateLast", true);
		mg._mydearPrefabs = Lover ();
		// There are eight slots, one for each ItemType value. Slot 0 (Null) stays null, and slots
		// 1 to 7 get image_Coin to image_win, named by casting the index.
		mg.ItemImage = new GameObject[8];
		for (int i = 1; i < mg.ItemImage.Length; i++) {
			mg.ItemImage [i] = Effect ("image_" + (ItemType)i);
		}
		mg.BoxNormal = new[] { Sprite ("box_normal_1"), Sprite ("box_normal_2") };
		mg.BoxBlock = new[] { Sprite ("box_block") };
		mg.BoxLost = new[] { Sprite ("box_lost") };
		mg.BoxRandom = Sprite ("box_random");
		mg.ground_ex = new[] { Effect ("ground_ex_1"), Effect ("ground_ex_2") };
		mg.effect_dead = Effect ("effect_dead");
		mg.effect_boom = Effect ("effect_boom");
		mg.effect_boomHit = Effect ("effect_boomHit");
		mg.effect_hit = Effect ("effect_hit");
		mg.effect_point = Effect ("effect_point");
		mg.effect_live = Effect ("effect_live");
		mg.effect_jump = Effect ("effect_jump");

		// This must run after GameUI, because Pages takes op.GamePlay from the parent of
		// ui.ConsloeInput, which GameUI sets.
		Pages (ui, bc);
	}

	static Controller Character ()
	{
		GameObject ch = Obj ("Character");
		// The character is tagged Player and has a solid radius-1 collider and a kinematic body;
		// items, the lover and ground tiles use trigger colliders instead.
		ch.tag = "Player";
		Controller ctr = ch.AddComponent<Controller> ();
		ctr.jump = ch.AddComponent<_Jumper> ();
		ctr.jump.time = 0.3f;
		ctr.jump.g = -60;
		ctr.jump.onFinish = On (ctr, "JumpFinish");
		Collider (ch, false, 1);
		ch.AddComponent<Rigidbody2D> ().isKinematic = true;
		GameObject body = Obj ("Body", ch);
		ctr._anim = body.AddComponent<Animator> ();
		body.AddComponent<TweenRotation> ().enabled = false;
		// The Super and Armor effects start inactive, while the flag effect starts active with an
		// Animation.
		ctr.effect_Super = Inactive (Obj ("effect_Super", ch));
		ctr.effect_Armor = Inactive (Obj ("effect_Armor", ch));
		ctr.effect_Flag = Obj ("effect_Flag", ch);
		ctr.effect_Flag.AddComponent<Animation> ();
		return ctr;
	}

	static GameObject Row (string name, bool last)
	{
		GameObject row = Obj (name);
		State st = row.AddComponent<State> ();
		// A row has three lanes: isCkilck starts all true, and stateObj holds one box per lane.
		st.isCkilck = new bool[] { true, true, true };
		st.stateObj = new State_Box[3];
		string[] lanes = { "Left", "Center", "Right" };
		for (int i = 0; i < 3; i++) {
			State_Box box = Add<State_Box> (row, lanes [i]);
			// Lanes sit at x -5, 0 and 5 (from -5 + 5i), and Dir casts i to Left, Center and
			// Right, matching DiractionMove's values 0 to 2.
			box.transform.localPosition = new Vector3 (-5 + 5 * i, 0, 0);
			box.Dir = (DiractionMove)i;
			box.Target = Obj ("Target", box.gameObject);
			box.Target.AddComponent<SpriteRenderer> ();
			// Each box owns an Item child tagged item, with a radius-1 trigger collider and the
			// back reference SB_. Host.Show reads the item's active state and itemtype.
			box.Item = Add<item> (box.gameObject, "Item");
			box.Item.tag = "item";
			box.Item.SB_ = box;
			box.Item.gameObject.AddComponent<SpriteRenderer> ();
			Collider (box.Item.gameObject, true, 1);
			// Only the last-row prefab presets every item to win; ordinary rows leave itemtype
			// unset here.
			if (last) {
				box.Item.itemtype = ItemType.win;
			}
			st.stateObj [i] = box;
		}
		return Prefab (row);
	}

	static GameObject Lover ()
	{
		GameObject lover = Obj ("mydear");
		lover.tag = "item";
		// The lover is itself tagged item, with itemtype Live and a trigger collider, alongside
		// its own Animator and _Jumper.
		lover.AddComponent<item> ().itemtype = ItemType.Live;
		Collider (lover, true, 1);
		_mydear md = lover.AddComponent<_mydear> ();
		md._anim = lover.AddComponent<Animator> ();
		md._isjump = lover.AddComponent<_Jumper> ();
		md._isjump.time = 0.4f;
		md._isjump.g = -60;
		return Prefab (lover);
	}

	static Background_Manager Background ()
	{
		GameObject root = Obj ("Background", null, 100, 0);
		Background_Manager bm = root.AddComponent<Background_Manager> ();
		// The prefab tile is a separate root. A second, live tile under the Background root, which
		// sits at x 100, becomes BM_this.
		bm.Prefabs_Bg = Prefab (Tile (null));
		bm.BM_this = Tile (root).GetComponent<Background_Moving> ();
		bm.StartBGcount = 3;
		bm.imageBg = new[] { Sprite ("sky_1"), Sprite ("sky_2") };
		// A trigger 12 units below the root feeds bm.Hit through CollisionCheck2D_, which keeps
		// the entering collider for getEnter.
		GameObject bottom = Obj ("BottomCheck", root, 0, -12);
		Collider (bottom, true, 1);
		bm.c2d = bottom.AddComponent<CollisionCheck2D_> ();
		bm.c2d.onEnter = On (bm, "Hit");
		// Sky is its own root, not under Background. Host.Show finds it by name to print its
		// _MainTex offset, and it scrolls along y at speed 0.1.
		MatreralMoveSet_ sky = Obj ("Sky").AddComponent<MatreralMoveSet_> ();
		sky.MoveMatType_ = MoveMatType.y;
		sky.Materials_ = new Material { name = "sky" };
		sky.move = true;
		sky.speed = 0.1f;
		return bm;
	}

	static GameObject Tile (GameObject parent)
	{
		GameObject tile = Obj ("BackgroundTile", parent);
		tile.tag = "ground";
		Background_Moving bg = tile.AddComponent<Background_Moving> ();
		// Tiles move along -y and carry an end marker 20 units up in local space; each is tagged
		// ground and has a trigger collider.
		bg.MoveDiraction = new Vector3 (0, -1, 0);
		bg._endpost = Obj ("end", tile, 0, 20).transform;
		bg._spr = tile.AddComponent<SpriteRenderer> ();
		Collider (tile, true, 1);
		return tile;
	}

	static UIGAME GameUI (btm_click bc, out FB_BarBeat_point fbp)
	{
		GameObject root = Obj ("GameUI");
		UIGAME ui = root.AddComponent<UIGAME> ();
		GameObject reborn = Obj ("rebornPage", root);
		reborn.AddComponent<UIPanel> ();
		ui.rebornCost = Label (reborn, "rebornCost");
		Button (reborn, "reborn_confirm", On (ui, "reborn_confirm"));
		Button (reborn, "reborn_close", On (ui, "reborn_close"));
		// The reborn page starts inactive, and its confirm and close buttons call UIGAME methods
		// by name.
		ui.rebornPage = Inactive (reborn);
		GameObject tokenBar = Obj ("TokenBar", root);
		ui.TokenBar = tokenBar.transform;
		ui.Token_point = Label (tokenBar, "Token_point");
		ui.TokenBar_Runtime = Add<UITexture> (tokenBar, "TokenBar_Runtime");
		ui.TokenBar_Runtime.mainTexture = new Texture { name = "countdown" };
		ui.MissionTranFinish_ = Obj ("MissionTranFinish", root).transform;
		ui.Prefabs_MissionTranFinish_ = Bar ("MessageBar", "message");
		// These four textures follow messagetype's order: highscore, live, checkpoint, mission.
		ui.messageImage = Textures ("highscore", "live", "checkpoint", "mission");
		// The bonus prefab is a root of its own, not under GameUI, and its animated page and bg
		// start inactive.
		GameObject bonus = Obj ("BonusToken");
		_bonuspage bp = bonus.AddComponent<_bonuspage> ();
		bp.dead_Animpage = Add<Animation> (bonus, "dead_Animpage");
		Label (bp.dead_Animpage.gameObject, "bonus", "Mission bonus: +1 token");
		Inactive (bp.dead_Animpage.gameObject);
		bp.CoinToken = Obj ("CoinToken", bonus).transform;
		bp.CoinToken.gameObject.AddComponent<TweenRotation> ().enabled = false;
		bp.bg = Inactive (Obj ("bg", bonus)).transform;
		ui.prefabs_Bonustoken = Prefab (bonus);

		GameObject play = Obj ("GamePlay", root);
		// GamePlay gets a _PageInitz with no eventInitz set. It holds the score label, three life
		// textures and the input buttons, and starts inactive.
		play.AddComponent<_PageInitz> ();
		ui.Point = Label (play, "Point", "0 p");
		ui.Live = new[] { Add<UITexture> (play, "Live1"), Add<UITexture> (play, "Live2"), Add<UITexture> (play, "Live3") };
		GameObject console = Obj ("ConsloeInput", play);
		// The lane buttons call UIGAME's click_ methods, while the pause button goes to btm_click
		// instead.
		Button (console, "btn_left", On (ui, "click_Left"));
		Button (console, "btn_center", On (ui, "click_Center"));
		Button (console, "btn_right", On (ui, "click_Right"));
		Button (console, "btn_pause", On (bc, "Btm_onPause"));
		ui.ConsloeInput = console;
		Inactive (play);

		GameObject beat = Obj ("FriendBeat", root);
		fbp = beat.AddComponent<FB_BarBeat_point> ();
		// Beat_Bar comes from Bar, so its first child is the friend label and its second the
		// picture.
		fbp.Beat_Bar = Bar ("BeatBar", "friend");
		fbp._postgen = beat.transform;
		fbp._isDeslastobj = true;
		fbp._autoDesTime = 3;
		return ui;
	}

	static void Pages (UIGAME ui, btm_click bc)
	{
		GameObject root = Obj ("Pages");
		OpenPage_ op = root.AddComponent<OpenPage_> ();
		op._readTextData = true;
		// Mark and MarkNotClickAll start inactive. Host.Click refuses every click while
		// Engine.Find returns MarkNotClickAll.
		op.Mark = Inactive (Obj ("Mark", root));
		op.MarkNotClickAll = Inactive (Obj ("MarkNotClickAll", root));
		op.GamePlay = ui.ConsloeInput.transform.parent.gameObject;
		GameObject r;

		// Every page below follows the same pattern: Page builds a root, widgets are added as
		// children, and Prefab marks it before it is stored on an OpenPage_ field.
		_StartPage sp = Page<_StartPage> ("StartPage", "init", out r);
		sp._Logo = Add<UITexture> (r, "_Logo");
		sp._uilabelHeader = Label (r, "_uilabelHeader", "SCOREBOARD");
		sp._uilabelBestPoint = Label (r, "_uilabelBestPoint");
		sp._uiLabelDebug = Label (r, "_uiLabelDebug");
		sp._uibtm_start = Button (r, "_uibtm_start", On (sp, "_OnPlay"));
		sp._uibtm_more = Button (r, "_uibtm_more", On (sp, "_OnMore"));
		sp._uibtm_bgm = TexturedButton (r, "_uibtm_bgm", On (sp, "_OnBgm"));
		sp._uibtm_sfx = TexturedButton (r, "_uibtm_sfx", On (sp, "_OnSfx"));
		sp._uibtm_menu = Button (r, "_uibtm_menu", On (sp, "_OnMenu"));
		sp._uibtm_shop = Button (r, "_uibtm_shop", On (sp, "_OnShop"));
		sp._uibtm_tutorial = Button (r, "_uibtm_tutorial", On (sp, "_OnTutorial"));
		sp._uibtm_FACEBOOKLOGIN = Button (r, "_uibtm_FACEBOOKLOGIN", On (sp, "_OnFacebookLogin"));
		// _objMenuBtm needs the UITexture that TexturedButton put on the button's own object; its
		// two images are closed, then open.
		sp._objMenuBtm = TexturedButton (r, "_objMenuBtm", On (sp, "_OnMenuGrand")).GetComponent<UITexture> ();
		sp._objMenuBtmImage = Textures ("menu_closed", "menu_open");
		GameObject menu = Obj ("_objMenuPage", r);
		Button (menu, "btn_credit", On (sp, "_OnCre"));
		sp._objMenuPage = Inactive (menu);
		_FriendsBoard board = Add<_FriendsBoard> (r, "FriendsBoard");
		board.grid = Add<UIGrid> (board.gameObject, "grid");
		board.TextPlz = Label (board.gameObject, "TextPlz", "Log in with Facebook to see your friends").gameObject;
		board._bg = Textures ("bar_light", "bar_dark");
		GameObject friend = Obj ("objBar_");
		objBar_ fb = friend.AddComponent<objBar_> ();
		fb._uiName = Label (friend, "_uiName");
		fb._uiPoint = Label (friend, "_uiPoint");
		fb._uiImage = Add<UITexture> (friend, "_uiImage");
		fb._bgbar = Add<UITexture> (friend, "_bgbar");
		board.prefabs_objbar = Prefab (friend);
		sp.FriendsBoard_ = board;
		op.StartPage = Prefab (r);

		_DeadPage dp = Page<_DeadPage> ("DeadPage", "init", out r);
		dp._getBonusType = getBonusType.NextHours;
		dp.NextHoursTime = 4;
		dp._LogoEndGame = Add<UITexture> (r, "_LogoEndGame");
		dp._uiLabelPoint = Label (r, "_uiLabelPoint");
		dp._uiLabelBesePoint = Label (r, "_uiLabelBesePoint");
		dp._uiLabelCoint = Label (r, "_uiLabelCoint");
		dp._uibtm_replay = Button (r, "_uibtm_replay", On (dp, "_OnReplay"));
		dp._uibtm_home = Button (r, "_uibtm_home", On (dp, "_OnHome"));
		dp._uibtm_fb = Button (r, "_uibtm_fb", On (dp, "_OnFb"));
		dp._uibtm_tw = Button (r, "_uibtm_tw", On (dp, "_OnTw"));
		dp._uibtm_more = Button (r, "_uibtm_more", On (dp, "_OnMore"));
		dp._uibtm_bonus = Button (r, "_uibtm_bonus", On (dp, "setBonus"), On (dp, "_OnBonus"));
		// The dead page's mission board shows finished missions and has no checkbox; the pause
		// page's board below is the reverse.
		MissionBoard (r, true);
		op.DeadPage = Prefab (r);

		_PausePage pp = Page<_PausePage> ("PausePage", "init", out r);
		pp._uibtm_resume = Button (r, "_uibtm_resume", On (pp, "_OnResume"));
		pp._uibtm_home = Button (r, "_uibtm_home", On (pp, "_OnHome"));
		MissionBoard (r, false);
		op.PausePage = Prefab (r);

		// OpenPage_ stores the _SpecialAds page as RebornPage.
		_SpecialAds sa = Page<_SpecialAds> ("RebornPage", "init", out r);
		sa._uiLabelHead = Label (r, "_uiLabelHead");
		sa._uiLabelData = Label (r, "_uiLabelData");
		sa._uibtm_acceptSpecialAds = Button (r, "_uibtm_acceptSpecialAds", On (sa, "_OnAccept"));
		sa._uibtm_desSpecialAds = Button (r, "_uibtm_desSpecialAds", On (sa, "_OnDes"));
		sa._uibtm_getfinishSpecialAds = Button (r, "_uibtm_getfinishSpecialAds", On (sa, "_OnGetFinish"));
		op.RebornPage = Prefab (r);

		_ReviewPage rp = Page<_ReviewPage> ("ReviewPage", "init", out r);
		rp._uiLabelHead = Label (r, "_uiLabelHead");
		rp._uiLabelData = Label (r, "_uiLabelData");
		rp._uibtm_acceptReview = Button (r, "_uibtm_acceptReview", On (rp, "_OnAcceptReview"));
		rp._uibtm_desReview = Button (r, "_uibtm_desReview", On (rp, "_OnDesReview"));
		op.ReviewPage = Prefab (r);

		_TutorialPage tp = Page<_TutorialPage> ("TechPage", "init", out r);
		tp._uiImage_ = Add<UITexture> (r, "_uiImage_");
		tp._TipImages = Textures ("tip_1", "tip_2", "tip_3");
		tp._uibtm_next = Button (r, "_uibtm_next", On (tp, "NextTutorial"));
		tp._uibtm_close = Button (r, "_uibtm_close", On (tp, "CloseTutorial"));
		op.TechPage = Prefab (r);

		// The shop and menu pages use the init names Init and initz, while all other pages use
		// init.
		_ShopPage shop = Page<_ShopPage> ("ShopPage", "Init", out r);
		shop.grid = Add<UIGrid> (r, "grid");
		shop._restoreBtn = Button (r, "_restoreBtn", On (shop, "restore"));
		Button (r, "btn_close", On (shop, "Close"));
		GameObject sel = Obj ("ShopSelector");
		ShopSelector selector = sel.AddComponent<ShopSelector> ();
		selector._uidata = Label (sel, "_uidata");
		selector._uiCost = Label (sel, "_uiCost");
		selector._uiImage = Add<UITexture> (sel, "_uiImage");
		selector._uibtm = Button (sel, "buy", On (selector, "_Onbuy"));
		shop._ShopselectorPerFabs = Prefab (sel);
		// The callback sits on the shop root and points back to the shop, and the shop's coin and
		// all-character delegates call into it.
		ExtranalShop_Callback callback = r.AddComponent<ExtranalShop_Callback> ();
		callback.shoppage = shop;
		shop._GetCoin = On (callback, "getcoin");
		shop._GetAllCharacter = On (callback, "getCharAll");
		op.ShopPage = Prefab (r);

		// The upgrade page is stored as MenuPage. _TokenCost has ten entries from 1 to 10, and
		// imageBtm follows btmType's order: can, cannot, full.
		_UpgradePage up = Page<_UpgradePage> ("MenuPage", "initz", out r);
		up.grid = Add<UIGrid> (r, "grid");
		up.imageBtm = Textures ("can", "cannot", "full");
		up._TokenCost = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
		Button (r, "btn_close", On (up, "close"));
		GameObject bar = Obj ("UpgradeObj");
		UpgradeObj upgrade = bar.AddComponent<UpgradeObj> ();
		upgrade.image_icon = Add<UITexture> (bar, "image_icon");
		upgrade.text_name = Label (bar, "text_name");
		upgrade.text_tokenuse = Label (bar, "text_tokenuse");
		upgrade.utm_up = TexturedButton (bar, "up", On (upgrade, "Upgrade"));
		up.prefabs_bar = Prefab (bar);
		op.MenuPage = Prefab (r);

		_CreditPage cp = Page<_CreditPage> ("Credit", "init", out r);
		cp._uitext = Label (r, "_uitext");
		cp.dir = new Vector3 (0, 30, 0);
		Button (r, "btn_close", On (cp, "Close"));
		op.Credit = Prefab (r);
	}

	static void MissionBoard (GameObject page, bool showFinish)
	{
		GameObject root = Obj ("board_loadmission", page);
		board_loadmission board = root.AddComponent<board_loadmission> ();
		board.isshowFinish = showFinish;
		// isHaveBtnCheckbox is always the reverse of showFinish, so exactly one of the two is
		// true.
		board.isHaveBtnCheckbox = !showFinish;
		board._uitextData = new UILabel[3];
		board._uilabelValue = new UILabel[3];
		board._uitextImage = new UITexture[3];
		// This builds three rows named mission1 to mission3, with progress labels and tick
		// textures. The ticks carry the done texture and start inactive.
		for (int i = 0; i < 3; i++) {
			board._uitextData [i] = Label (root, "mission" + (i + 1));
			board._uilabelValue [i] = Label (root, "progress" + (i + 1));
			board._uitextImage [i] = Add<UITexture> (root, "tick" + (i + 1));
			board._uitextImage [i].mainTexture = new Texture { name = "done" };
			Inactive (board._uitextImage [i].gameObject);
		}
		// Only boards that do not show finished missions get the checkbox button and its checked
		// label, whose transforms go to _uiCheckBox and _uiCheckTrue.
		if (!showFinish) {
			UIButton box = Button (root, "checkbox", On (board, "click_checkbox"));
			board._uiCheckBox = box.transform;
			board._uiCheckTrue = Label (box.gameObject, "checked", "show missions at start").transform;
		}
	}
}
