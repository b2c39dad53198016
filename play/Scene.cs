// The main scene, built in code: only the objects that the scripts look up or bind, placed the way the
// engine's scene holds them, then loaded as the engine loads a scene. The panels come from PanelsA/PanelsB.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	// Layer of the enemies; the arrows' layer_mask holds it.
	public const int EnemyLayer = 8;

	// Objects the typed commands read.
	public static UIManager UIMgr;
	public static GameObject StartScreen, MsgBox, PopUp, DeadMsg;

	public static void Load()
	{
		Engine.Reset();
		Engine.LoadScene(BuildAll);
		// The copy archer wakes with the scene (its Awake finds the sprites that StartUI dresses), then
		// hides until StartUI or the skill shows it, so its back-key check does not run twice with the archer's.
		Static.GetInstance.PlayerCopy.gameObject.SetActive(false);
	}

	static void BuildAll()
	{
		Transform prefabs = Build.Obj("Prefabs", null, false).transform;	// templates: no life cycle

		Transform root = Build.Comp<Static>("Static", null).transform;
		Static st = root.GetComponent<Static>();

		// Managers and services, each on a child named after it.
		Service<JsonManager>(root); Service<QuestManager>(root); Service<WeaponManager>(root); Service<GrowthManager>(root);
		Service<StoreManager>(root); Service<NetworkManager>(root); Service<ReviveManager>(root); Service<RewardManager>(root);
		Service<SkillManager>(root); Service<CostumeManager>(root); Service<EventManager>(root); Service<TextManager>(root);
		Service<CommonLogic>(root); Service<PurchaserManager>(root); Service<OneStoreInAppManager>(root); Service<UnityAds>(root);
		Service<AdMob>(root); Service<MYGPGS>(root); Service<Igaworks>(root);
		Service<DungeonManager>(root).EnterMax = 3;
		Service<LanguageManager>(root).CurrentLaguage = ETC.LANGUAGE.KOREAN;
		SoundManager sound = Service<SoundManager>(root);
		foreach (string n in new[] { "BGM", "PlayerSound", "EnemySound", "OtherSound", "FriendSound" })
			Build.Comp<AudioSource>(n, sound.transform);
		sound.BgmClips = new AudioClip[0]; sound.PlayerClips = new AudioClip[0]; sound.EnemyClips = new AudioClip[0];
		sound.OtherClips = new AudioClip[0]; sound.FriendClips = new AudioClip[0];
		DataSet(Service<DataManager>(root));

		// The world: stage background, archer, its copy, companions, spawn points.
		Transform world = Build.Obj("World", null).transform;
		SpriteRenderer stage = Build.Comp<SpriteRenderer>("Stage", world);
		st.PlayerC = Player("Player", world, false);
		st.PlayerCopy = Player("PlayerCopy", world, true);
		st.PlayerCopy.transform.position = new Vector3(-3f, -0.5f, 0f);

		RegenManager regen = Service<RegenManager>(root);
		regen.RegenPos = Build.Obj("RegenPos", world).transform;
		regen.RegenPos.position = new Vector3(6f, -1f, 0f);
		regen.DungeonRegenPos = Build.Obj("DungeonRegenPos", world).transform;
		regen.DungeonRegenPos.position = new Vector3(6f, -1f, 0f);

		// The UI root under Static, as UIManager is found there.
		UIManager ui = UIMgr = Build.Comp<UIManager>("UI", root);
		Transform ut = ui.transform;
		ui.StageSr = stage;
		Transform panels = Build.Obj("Panels", ut).transform;
		ui.Panels = new[] { QuestPanel(panels), WeaponPanel(panels), FriendPanel(panels), GrowthPanel(panels), StorePanel(panels),
			RevivePanel(panels), SkillPanel(panels), StatPanel(panels), RankingPanel(panels), CostumePanel(panels),
			EventPanel(panels), DungeonPanel(panels) };

		// Top bar.
		GameObject upper = ui.UpperObj = Build.Obj("UpperObj", ut);
		Transform u = upper.transform;
		foreach (string n in new[] { "GoldText", "PointText", "JewelText" }) Build.Text(n, u);
		Build.Image("AttackImage", u);
		Build.Text("AttackText", u);
		Build.Text("StageText", u);
		for (int i = 0; i < 3; i++)
			Build.Text("BuffText", Build.Obj("BuffImg", u, false).AddComponent<Image>().transform);
		Build.Text("GoldBoxCountText", Build.Button("GoldBoxButton", u).transform);

		// Panel buttons in UI.PANEL order, each with its label and the new-markers.
		GameObject pbo = ui.PanelButtonObj = Build.Obj("PanelButtonObj", ut);
		for (int i = 0; i < (int)UI.PANEL.MAX; i++)
		{
			Transform slot = Build.Obj(((UI.PANEL)i).ToString(), pbo.transform).transform;
			Button b = Build.Button("PanelButton", slot);
			Build.Text("PanelText", b.transform);
			string mark = i switch { 0 => "QuestNew", 1 => "WeaponNew", 10 => "EventNew", 11 => "DungeonNew", _ => null };
			if (mark != null) Build.Image(mark, slot);
		}

		ui.TipText = Build.Text("TipText", ut);
		ui.CafeButton = Build.Button("CafeButton", ut);
		Button fire = Build.Button("FireButton", ut);
		fire.onClick.AddListener(st.PlayerC.ClickFireProcess);

		Image camOff = regen.CamOff = Build.Image("CamOff", ut);
		camOff.color = new Color(0f, 0f, 0f, 0f);

		DeadMsg = st.PlayerC.DeadMsgObj = st.PlayerCopy.DeadMsgObj = Build.Obj("DeadMsg", ut, false);
		st.PlayerC.DeadMsgText = st.PlayerCopy.DeadMsgText = Build.Text("DeadMsgText", DeadMsg.transform);

		// Start screen.
		StartUI su = ui.start_ui = Build.Comp<StartUI>("StartUI", ut);
		StartScreen = su.gameObject;
		su.StartButton = Build.Button("StartButton", su.transform);
		su.VersionText = Build.Text("VersionText", su.transform);

		// Message box and pop-up.
		MsgBoxManager mb = Service<MsgBoxManager>(root);
		MsgBox = mb.MsgBox = Build.Obj("MsgBox", ut, false);
		mb.MsgImg = MsgBox.AddComponent<Image>();
		mb.MsgBoxText = Build.Text("MsgBoxText", MsgBox.transform);
		mb.OkButton = Build.Button("OK", MsgBox.transform);
		mb.YesButton = Build.Button("Yes", MsgBox.transform);
		mb.NoButton = Build.Button("No", MsgBox.transform);
		PopUp = mb.PopUp = Build.Obj("PopUp", ut, false);
		mb.PopUpText = Build.Text("PopUpText", PopUp.transform);

		Friends(root, world);
		Pools(Service<PoolManager>(root), prefabs);
	}

	static T Service<T>(Transform root) where T : Component => Build.Comp<T>(typeof(T).Name, root);

	// The archer: the four body sprites, the hand and leg animators, fire and view points.
	static PlayerController Player(string name, Transform parent, bool copy)
	{
		PlayerController p = Build.Comp<PlayerController>(name, parent);
		p.transform.position = new Vector3(-2f, -1f, 0f);
		p.bCopy = copy;
		p.info.BaseFireDelay = 100;	// as SetFireDelay tells; the copy shares the delay, and its two coroutines (Start, StartThread) take turns with the archer
		p.info.MinFireDelay = 20;
		p.info.BaseCriticalPer = 50;
		p.info.AttackRange = 3f;
		foreach (string n in new[] { "Body", "Head", "LeftHand", "Cape" }) Build.Comp<SpriteRenderer>(n, p.transform);
		p.PlayerHandAnim = Build.Comp<Animator>("RightHand", p.transform);
		p.PlayerLegAnim = Build.Comp<Animator>("Leg", p.transform);
		p.FirePos = Build.Obj("FirePos", p.transform).transform;
		p.FirePos.localPosition = new Vector3(0.5f, 0.3f, 0f);
		p.ViewPos = Build.Obj("ViewPos", p.transform).transform;
		p.ViewPos.localPosition = new Vector3(0f, 1.2f, 0f);
		return p;
	}

	// The companions' figures (from the friend panel) stand in the world behind the archer, with the
	// animators and fire and view points that FriendManager uses; their cooldown bars go to the top bar,
	// so both show whatever panel is open.
	static void Friends(Transform root, Transform world)
	{
		FriendManager fm = Service<FriendManager>(root);
		FriendUI fu = UIMgr.Panels[(int)UI.PANEL.FRIEND].GetComponentInChildren<FriendUI>(true);
		fu.FriendBar.transform.SetParent(UIMgr.UpperObj.transform, false);
		Transform figs = fu.FriendObj.transform;
		figs.SetParent(world, false);
		fm.FriendAnimators = new Animator[figs.childCount];
		for (int i = 0; i < figs.childCount; i++)
		{
			Transform f = figs.GetChild(i);
			f.localPosition = new Vector3(-3.5f + 0.4f * i, -1f, 0f);
			fm.FriendAnimators[i] = f.gameObject.AddComponent<Animator>();
			Transform view = Child(f, "ViewPos", new Vector3(0f, 1f, 0f));
			switch ((PLAYER.FRIEND_TYPE)i)
			{
				case PLAYER.FRIEND_TYPE.BUTLER: fm.BurtlerViewPos = view; break;
				case PLAYER.FRIEND_TYPE.MONK: fm.MonkViewPos = view; fm.MonkFirePos = Child(f, "FirePos", new Vector3(0.4f, 0.3f, 0f)); break;
				case PLAYER.FRIEND_TYPE.MAGICIAN: fm.MagicianViewPos = view; fm.MagicianFirePos = Child(f, "FirePos", new Vector3(0.4f, 0.3f, 0f)); break;
				case PLAYER.FRIEND_TYPE.PRIEST: fm.PriestViewPos = view; break;
				case PLAYER.FRIEND_TYPE.WARLOCK: fm.WarlockViewPos = view; break;
			}
		}
	}

	static Transform Child(Transform parent, string name, Vector3 local)
	{
		Transform t = Build.Obj(name, parent).transform;
		t.localPosition = local;
		return t;
	}

	// Blank art of the counts the code indexes.
	static void DataSet(DataManager d)
	{
		d.QuestDataImgs = Build.Blanks("Quest", (int)PLAYER.DATA.MAX_QUEST_COUNT);
		d.ArrowPanelImgs = Build.Blanks("ArrowPanel", 65);
		d.ArrowImgs = Build.Blanks("Arrow", 65);
		d.FriendPanelImgs = Build.Blanks("Friend", 5);
		d.GrowthPanelImgs = Build.Blanks("GrowthPanel", (int)PLAYER.GROWTH_TYPE.MAX);
		d.GrowthImgs = Build.Blanks("Growth", (int)PLAYER.GROWTH_TYPE.MAX);
		d.CurrencyImgs = Build.Blanks("Currency", 5);
		d.StageSprites = Build.Blanks("Stage", 4);
		d.DungeonStageSprites = Build.Blanks("DungeonStage", 2);
		d.ItemImgs = Build.Blanks("Item", (int)PLAYER.STORE_ITEM.MAX);
		d.ItemJewelImgs = Build.Blanks("ItemJewel", (int)PLAYER.STORE_JEWEL.MAX);
		d.ItemPackgeImgs = Build.Blanks("ItemPackage", (int)PLAYER.STORE_PACKAGE.MAX);
		d.SkillImgs = Build.Blanks("Skill", (int)SKILL.TYPE.MAX);
		d.CostumeImgs = Build.Blanks("Costume", 12);
		d.TreasureImgs = Build.Blanks("Treasure", (int)PLAYER.TREASURE.MAX);
		d.DungeonImgs = Build.Blanks("Dungeon", 8);
		d.EnemyAnim = Build.Blanks<RuntimeAnimatorController>("Enemy", 5);
		d.BossEnemyAnim = Build.Blanks<RuntimeAnimatorController>("Boss", 3);
		d.DungeonAnims = Build.Blanks<RuntimeAnimatorController>("DungeonEnemy", 8);
		d.PlayerBuffs = Build.Blanks("Buff", 3);
		d.CostumeDatas = new PlayerCostumeInfo[12];
		for (int i = 0; i < 12; i++)
			d.CostumeDatas[i] = new PlayerCostumeInfo { HeadSprite = Build.Blank("Head" + i), BodySprite = Build.Blank("Body" + i),
				LeftHand = Build.Blank("LeftHand" + i), Cope = Build.Blank("Cape" + i), RightHandAnim = Build.Blanks<RuntimeAnimatorController>("RightHand" + i, 1)[0],
				RegAnim = Build.Blanks<RuntimeAnimatorController>("Leg" + i, 1)[0] };
		d.EnableSelectButton = Build.Blank("EnableSelect");
		d.NoneSelectButton = Build.Blank("NoneSelect");
		d.EnableLineButton = Build.Blank("EnableLine");
		d.NoneLineButton = Build.Blank("NoneLine");
		d.White = Color.white;
		d.AlphaWhite = new Color(1f, 1f, 1f, 0.5f);
	}

	// The pool prefabs, kept under the inactive holder.
	static void Pools(PoolManager pm, Transform prefabs)
	{
		string[] fires = Enum.GetNames(typeof(OBJ.FIREOBJ_TYPE));
		pm.FireObjs = new GameObject[(int)OBJ.FIREOBJ_TYPE.MAX];
		for (int i = 0; i < pm.FireObjs.Length; i++)
			pm.FireObjs[i] = Shot(fires[i], prefabs, i == 0 ? 0.1f : 0.2f, i switch { 0 => OBJ.EFFECT_TYPE.ATTACK,
				1 => OBJ.EFFECT_TYPE.YELLOWBALL, _ => OBJ.EFFECT_TYPE.FIREATTACK });

		string[] effects = Enum.GetNames(typeof(OBJ.EFFECT_TYPE));
		pm.EffectObjs = new GameObject[(int)OBJ.EFFECT_TYPE.MAX];
		for (int i = 0; i < pm.EffectObjs.Length; i++)
		{
			Effect e = Build.Comp<Effect>(effects[i], prefabs);
			e.AliveTime = 0.5f;
			Build.Comp<SpriteRenderer>("Sprite", e.transform).gameObject.AddComponent<Animator>();
			pm.EffectObjs[i] = e.gameObject;
		}

		string[] views = Enum.GetNames(typeof(OBJ.VIEW_TYPE));
		pm.ViewObjs = new GameObject[(int)OBJ.VIEW_TYPE.MAX];
		for (int i = 0; i < pm.ViewObjs.Length; i++)
			pm.ViewObjs[i] = View(views[i], prefabs);

		pm.EnemyObj = Enemy(prefabs);

		GoldBox box = Build.Comp<GoldBox>("GoldBox", prefabs);
		box.transform.position = new Vector3(-4f, -1.2f, 0f);
		Build.Comp<SpriteRenderer>("Sprite", box.transform);
		box.ViewPos = Build.Obj("ViewPos", box.transform).transform;
		box.ViewPos.localPosition = new Vector3(0f, 0.8f, 0f);
		pm.GolBoxObj = box.gameObject;
	}

	// An arrow or ball: a trigger body that flies right and hits what is on the enemy layer.
	static GameObject Shot(string name, Transform prefabs, float radius, OBJ.EFFECT_TYPE effect)
	{
		Arrow a = Build.Comp<Arrow>(name, prefabs);
		GameObject go = a.gameObject;
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0f;
		CircleCollider2D col = go.AddComponent<CircleCollider2D>();
		col.isTrigger = true;
		col.radius = radius;
		go.AddComponent<PoolObject>().AliveTime = 2f;
		Build.Comp<SpriteRenderer>("Sprite", go.transform);
		a.EffectPos = Child(go.transform, "EffectPos", new Vector3(0.2f, 0f, 0f));
		a.Force = 500f;
		a.layer_mask = 1 << EnemyLayer;
		a.EffectType = effect;
		return go;
	}

	// A rising number or label: the text that CommonLogic prints.
	static GameObject View(string name, Transform prefabs)
	{
		GameObject go = Build.Obj(name, prefabs);
		Build.Text("ViewText", go.transform);
		go.AddComponent<PoolObject>().AliveTime = 1f;
		return go;
	}

	// The enemy: body on the enemy layer with a trigger box, its animator, HP text and bar, stun mark.
	static GameObject Enemy(Transform prefabs)
	{
		EnemyController e = Build.Comp<EnemyController>("Enemy", prefabs);
		GameObject go = e.gameObject;
		go.layer = EnemyLayer;
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = 0f;
		BoxCollider2D col = go.AddComponent<BoxCollider2D>();
		col.isTrigger = true;
		col.size = new Vector2(1f, 2f);
		Build.Comp<SpriteRenderer>("Sprite", go.transform).gameObject.AddComponent<Animator>();
		e.MoveSpeed = 0.3f;
		e.UIInfo = Build.Obj("UIInfo", go.transform);
		Build.Text("HpText", e.UIInfo.transform);
		Build.Bar("HpFrontBar", e.UIInfo.transform);
		e.Sturn = Build.Obj("Sturn", go.transform, false);
		e.DmgViewPos = Child(go.transform, "DmgViewPos", new Vector3(0f, 1.3f, 0f));
		e.EffectPos = Child(go.transform, "EffectPos", new Vector3(-0.2f, 0.2f, 0f));
		e.layer_mask = 1 << EnemyLayer;
		return go;
	}
}
