/*
 * Builds and drives the main game screen. SetUI finds each panel component and the upper-bar
 * widgets by their child object names, wires the panel, cafe and gold-box buttons, and starts two
 * polling loops. One loop ticks every second to refresh the visible panel, buffs, dungeon entry,
 * the rotating tip and the "new" badges; the other ticks every 0.2 s for the quest and friend
 * bars. CurrentPanel decides which panel object is active, which button shows the selected sprite,
 * and what ClosePanelSet and ShowInnerPanelSet do. The cached widget and panel fields stay null
 * until SetUI has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Its int value indexes both Panels and PanelButtonImgs, so enum order, panel order and button
	/// order must agree.
	/// </summary>
	public UI.PANEL CurrentPanel;	//현재 패널

	public GameObject UpperObj;		//상단 관련 좌표
	public GameObject PanelButtonObj;//패널버튼 관련 좌표
	public GameObject[] Panels;	//패널들 관련 좌표

	public SpriteRenderer StageSr;	//스테이지 화면
	public Text TipText;		//게임 팁
	public Button CafeButton;



	//패널 버튼
	List<Button> PanelButtons = new List<Button>();		//패널 버튼들
	List<Image> PanelButtonImgs = new List<Image>();	//패널 이미지들
	List<Text> PanelButtonTexts = new List<Text>();		//패널 텍스트들
	/// <summary>
	/// Found by name in PanelButtonUI and hidden there; the badge checks below use them without
	/// null checks.
	/// </summary>
	GameObject QuestNewObj, WeaponNewObj, EventNewObj, DungeonNewObj;


	//상단 UI
	Text GoldText;				//골드 텍스트
	Text PointText;				//포인트 텍스트
	Text JewelText;				//보석 텍스트
	Image AttackImg;			//공격력 이미지
	Text AttackText;			//공격력 텍스트
	Text StageText;				//스테이지 텍스트
	/// <summary>
	/// Index-paired with BuffTexts: ShowPlayerBuff writes BuffTexts[k] whenever it shows
	/// BuffImgs[k].
	/// </summary>
	List<Image> BuffImgs = new List<Image>();	//버프 이미지들;
	List<Text> BuffTexts = new List<Text>();	//버프 텍스트들;
	Text GoldBoxCountText;		//황금상자 카운트 텍스트;

	//패널 UI
	QuestUI quest_ui;				//퀘스트 UI
	WeaponUI weapon_ui;				//무기 UI
	FriendUI friend_ui;				//동료 UI
	GrowthUI growth_ui;				//성장 UI
	StoreUI store_ui;				//상점 UI
	ReviveUI revive_ui;				//환생 UI
	SkillUI skill_ui;
	StatUI stat_ui;
	public StartUI start_ui;					//시작
	RankingUI ranking_ui;
	CostumeUI costume_ui;
	EventUI event_ui;
	DungeonUI dungeon_ui;

	public QuestUI GetQuestUI() { return quest_ui; }
	public WeaponUI GetWeaponUI() { return weapon_ui; }
	public FriendUI GetFriendUI() { return friend_ui; }
	public GrowthUI GetGrowthUI() { return growth_ui; }
	public StoreUI GetStoreUI() { return store_ui; }
	public ReviveUI GetReviveUI() { return revive_ui; }
	public SkillUI GetSkillUI() { return skill_ui; }
	public StatUI GetStatUI() { return stat_ui; }
	public StartUI GetStartUI() { return start_ui; }
	public RankingUI GetRankingUI() { return ranking_ui; }
	public EventUI GetEventUI() { return event_ui; }
	public DungeonUI GetDungeonUI() { return dungeon_ui; }

	public CostumeUI GetCostumeUI() { return costume_ui; }

	//시간 관련
	WaitForSeconds SecTime = new WaitForSeconds(1f);
	/// <summary>
	/// Cached waits for the two polling loops, reused on every tick instead of allocating new ones.
	/// </summary>
	WaitForSeconds MicroSecTime = new WaitForSeconds(0.2f);

	// 게임 팁 리스트
	string[] TipList = new string[]
	{
		"발사 버튼을 클릭하면 빠르게 공격합니다.",
		"보물상자를 클릭하시면 보상을 획득합니다.",
		"퀘스트를 수행해서 골드를 획득하세요",
		"특정 스테이지를 클리어하시면 동료를 획득 할 수 있습니다.",
		"환생은 100 스테이지부터 가능합니다.",
		"환생시 보상받을 포인트로 플레이어를 강화시킬 수 있습니다.",
		"일부 능력들은 특정 스테이지를 도달해야 획득 가능합니다.",
		"유료아이템을 구매하시면 버튼,보물상자 클릭 및 환생시 광고가 출력되지 않습니다.",
		"유료아이템을 구매하시면 상점 광고를 스킵 할 수 있습니다.",
		"의상을 착용하지 않아도 의상의 부여된 기능은 적용됩니다.",
		"무기 이미지를 클릭하시면 화살 외형을 변경할 수 있습니다."
	};

	/// <summary>
	/// Shorter than the Korean list; the tip rotation wraps on whichever list is current.
	/// </summary>
	string[] TipListEn = new string[]
	{
		"Click on the treasure chest to earn rewards",
		"Obtain gold coins by performing quests",
		"You can strengthen your player with rewards points earned in reincarnation",
		"You can skip the store advertisement by purchasing a paid item",
		"The ability of the costume is applied without wearing",
		"Click on the weapon image to change the arrow's appearance."
	};


	string[] GetTipList()
    {
		// Any language other than KOREAN falls back to the English tips.
		if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
			return TipList;
		return TipListEn; 
	}
	//게임 초기설정
	public void SetUI()
	{
		//시간 체크 코루틴
		StartCoroutine(SecProcess());
		// Each coroutine runs synchronously only up to its first wait, so the panel fields
		// assigned below are already set before either loop reads them.
		StartCoroutine(MicroSecProcess());

		//패널 UI
		quest_ui = GetComponentInChildren<QuestUI>();
		// Without the includeInactive argument these lookups skip inactive children, so each panel
		// must be active under this object at this point; otherwise its field stays null and its
		// SetUI call below fails.
		weapon_ui = GetComponentInChildren<WeaponUI>();
		friend_ui = GetComponentInChildren<FriendUI>();
		growth_ui = GetComponentInChildren<GrowthUI>();
		store_ui = GetComponentInChildren<StoreUI>();
		revive_ui = GetComponentInChildren<ReviveUI>();
		skill_ui = GetComponentInChildren<SkillUI>();
		stat_ui = GetComponentInChildren<StatUI>();
		ranking_ui = GetComponentInChildren<RankingUI>();
		costume_ui = GetComponentInChildren<CostumeUI>();
		event_ui = GetComponentInChildren<EventUI>();
		dungeon_ui = GetComponentInChildren<DungeonUI>();

		//패널 버튼 초기설정
		PanelButtonUI();

		//상단 초기설정
		UpperSetUI();

		//패널 UI 설정
		quest_ui.SetUI();
		// Each panel gets SetUI before SetData. The revive, stat and ranking panels only get
		// SetUI.
		quest_ui.SetData();
		weapon_ui.SetUI();
		weapon_ui.SetData();
		friend_ui.SetUI();
		friend_ui.SetData();
		growth_ui.SetUI();
		growth_ui.SetData();
		store_ui.SetUI();
		store_ui.SetData();
		revive_ui.SetUI();
		skill_ui.SetUI();
		skill_ui.SetData();
		stat_ui.SetUI();
		ranking_ui.SetUI();
		costume_ui.SetUI();
		costume_ui.SetData();
		event_ui.SetUI();
		event_ui.SetData();
		dungeon_ui.SetUI();
		dungeon_ui.SetData();

		//시작 UI
		start_ui.gameObject.SetActive(true);

		// Writes to the text fields found in UpperSetUI, so it must come after that call.
		AllUpperUI();
		// The page opens on every click, but the 100-jewel reward is paid only once. The record
		// flag is set before the jewels are added, which keeps later clicks from paying again.
		CafeButton.onClick.AddListener(() => {
			Application.OpenURL("http://cafe.example/examplecafe");
			if(Static.GetInstance.PlayerC.record.bNaver == false)
            {
				int Jewel = 100;
				Static.GetInstance.PlayerC.record.bNaver = true;
				Static.GetInstance.PlayerC.AddJewel(Jewel, false);
				Static.GetInstance.GetMsgBoxManager().InsertMsgBox($"[카페버튼 클릭보상]\n{Jewel}보석가 지급되었습니다.");

			}
		});
	}
	/// <summary>
	/// Counts one-second ticks, starting at 1 so the first tip change happens on the fifteenth tick
	/// rather than immediately.
	/// </summary>
	long count;
	//시간 체크 코루틴
	IEnumerator SecProcess()
	{
		string[] Tip = GetTipList();
		int StartIndex = UnityEngine.Random.Range(0, Tip.Length);
		TipText.text = Tip[StartIndex];
		count = 1;
		while (true)
		{
			// Re-read every tick so a language change shows up at the next rotation. Because the
			// index is incremented and then wrapped, it stays valid: index 9 in the Korean list
			// becomes 10, which is at least the 6 English tips, so it resets to 0.
			Tip = GetTipList();
			yield return SecTime;
			// Only the visible panel is refreshed. The event panel is forced to its CONNECT view
			// whenever no sub-panel is open.
			switch (CurrentPanel)
			{
				case UI.PANEL.QUEST:
					quest_ui.ShowQuestInfo();
					break;
				case UI.PANEL.STORE:
					store_ui.ShowPrice();
					break;
				case UI.PANEL.STAT:
					stat_ui.ShowData();
					break;
				case UI.PANEL.EVENT:
					if (event_ui.CurrentEventPanel == UI.EVENTPANEL.NONE)
						event_ui.ShowPanel(UI.EVENTPANEL.CONNECT);
					break;
				case UI.PANEL.DUNGEON:
					dungeon_ui.ShowTime();
					break;

			}
			//버프 보여주기
			ShowPlayerBuff();
			Static.GetInstance.GetDungeonManger().CheckDungeonEnter();

			// With count starting at 1, the tip changes on ticks 15, 30, 45, and so on.
			if (count % 15 == 0)
			{
				StartIndex++;
				if (StartIndex >= Tip.Length)
					StartIndex = 0;
				TipText.text = Tip[StartIndex];
			}

			// The badges are rechecked on ticks 5, 10, 15, and so on.
			if(count % 5 == 0)
            {
				NewImgCheck();
            }
			count++;
		}
	}

	IEnumerator MicroSecProcess()
	{
		// Advances only in the throttled branch. Above 12 acquired quests the bar is redrawn on
		// every fifth 0.2 s tick, about once a second; at 12 or fewer it is redrawn on every tick.
		long QuestCount = 0;
		while (true)
		{
			yield return MicroSecTime;
			switch (CurrentPanel)
			{
				case UI.PANEL.QUEST:
					if (Static.GetInstance.PlayerC.record.QuestAcquireCount > 12)
					{
						if (QuestCount % 5 == 0)
							quest_ui.ShowQuestBar();
						QuestCount++;
					}
					else
						quest_ui.ShowQuestBar();
					break;
			} //switch (CurrentPanel)
			// The friend bars update on every tick, whichever panel is open.
			friend_ui.FriendBarInfo();

		}
	}

	//스테이지 무한대로 움직이기
	public void FixedUpdate()
	{
		// The background stays still until the start screen reports that play has begun.
		if(Static.GetInstance.GetUIManager().GetStartUI().IsStart() == false)
        {
			return;
        }
		if (Static.GetInstance.PlayerC.RangeCheck() == false)
		{
			// Moves 0.022 units left per fixed step, but only while RangeCheck returns false.
			StageSr.transform.localPosition += Vector3.left * 0.022f;
		}
	}

	//스테이지 위치 초기화
	public void StagePosInit()
	{
		if (Static.GetInstance.GetRegenManager().GetDungeonFlag())
        {
			StageSr.sprite = Static.GetInstance.GetDataManager().GetDungeonStage();
		}
		else
        {
			StageSr.sprite = Static.GetInstance.GetDataManager().GetRandStage();
		}
        // Vector3.right * 6 is (6, 0, 0), so the local y and z are reset to zero as well.
        StageSr.transform.localPosition = Vector3.right * 6;
	}

	//해당 패널을 닫았을때
	public void ClosePanelSet()
	{
		// Works from CurrentPanel, so it must be called before CurrentPanel changes, as ShowPanel
		// does. Panels not listed here have nothing to close.
		switch (CurrentPanel)
		{
			case UI.PANEL.QUEST:
				StartCoroutine(quest_ui.ActiveLine(false));
				break;
			case UI.PANEL.WEAPON:
				StartCoroutine(weapon_ui.ActiveLine(false));
				break;
			case UI.PANEL.SKILL:
				StartCoroutine(skill_ui.ActiveLine(false));
				break;
			case UI.PANEL.GROWTH:
				StartCoroutine(growth_ui.ActiveLine(false));
				break;
			case UI.PANEL.COSTUME:
				StartCoroutine(costume_ui.ActiveLine(false));
				break;
		}
	}
	//해당 패널으로 들어갔을때
	public void ShowInnerPanelSet()
	{
		switch (CurrentPanel)
		{ 
			case UI.PANEL.QUEST:
				quest_ui.ShowQuestInfo();
				quest_ui.SetListPos();
				StartCoroutine(quest_ui.ActiveLine(true));
				break;
			case UI.PANEL.WEAPON:
				weapon_ui.ShowData();
				weapon_ui.SetListPos();
				StartCoroutine(weapon_ui.ActiveLine(true));
				break;
			case UI.PANEL.FRIEND:
				friend_ui.ShowFriendInfo();
				break;
			case UI.PANEL.GROWTH:
				growth_ui.ShowGrowthInfo();
				growth_ui.SetListPos();

				StartCoroutine(growth_ui.ActiveLine(true));
				break;
			case UI.PANEL.STORE:
				store_ui.ShowPanel(UI.STOREPANEL.ITEM);
				break;
			case UI.PANEL.REVIVE:
				revive_ui.ShowRevivePanel();
				break;
			case UI.PANEL.SKILL:
				// Called before ShowData so the skill panel displays data made after this call.
				Static.GetInstance.PlayerC.MakeSkillPoint();
				skill_ui.ShowData();
				skill_ui.SetListPos();
				StartCoroutine(skill_ui.ActiveLine(true));
				break;
			case UI.PANEL.STAT:
				stat_ui.ShowData();
				break;
			case UI.PANEL.RANKING:
				ranking_ui.ShowData();
				break;
			case UI.PANEL.COSTUME:
				costume_ui.ShowCostumeInfo();
				costume_ui.SetListPos();
				StartCoroutine(costume_ui.ActiveLine(true));
				break;
			case UI.PANEL.EVENT:
				event_ui.ShowPanel(UI.EVENTPANEL.CONNECT);
				break;
			case UI.PANEL.DUNGEON:
				dungeon_ui.ShowPanel(UI.DUNGEONPANEL.DUNGEON);
				break;

		}
	}



	//패널 버튼 초기화
	public void PanelButtonUI()
	{
		// Button i opens panel (UI.PANEL)i, so the child order under PanelButtonObj must match the
		// enum order. PanelIndex copies i so each lambda keeps its own value.
		Button[] buttons = PanelButtonObj.GetComponentsInChildren<Button>(true);
		for (int i = 0; i < buttons.Length; i++)
		{
			PanelButtons.Add(buttons[i]);
			int PanelIndex = i;
			buttons[i].onClick.AddListener(() => { ShowPanel((UI.PANEL)PanelIndex); });
		}

		// The images named "PanelButton" are collected in hierarchy order and later indexed by
		// panel number in ShowPanel, so their order must match the buttons. There must be at least
		// as many of them as Panels.
		Image[] images = PanelButtonObj.GetComponentsInChildren<Image>(true);
		foreach (Image img in images)
		{
			switch (img.name)
			{
				case "PanelButton":
					PanelButtonImgs.Add(img);
					// Takes each button's text in the same order; SetUIText uses that position as
					// the text id.
					PanelButtonTexts.Add(img.gameObject.GetComponentInChildren<Text>());
					break;
				case "QuestNew":
					QuestNewObj = img.gameObject;
					QuestNewObj.SetActive(false);
					break;
				case "WeaponNew":
					WeaponNewObj = img.gameObject;
					WeaponNewObj.SetActive(false);
					break;
				case "EventNew":
					EventNewObj = img.gameObject;
					EventNewObj.SetActive(false);
					break;
				case "DungeonNew":
					DungeonNewObj = img.gameObject;
					DungeonNewObj.SetActive(false);
					break;
			}
		}
        
	}
	//각종 텍스트 변경처리
	public void SetUIText()
    {
		// Button i gets text id i from the text manager, so ids 0 through Count-1 must be the
		// panel labels.
		for (int i = 0; i < PanelButtonTexts.Count; i++)
			PanelButtonTexts[i].text = Static.GetInstance.GetTextManager().GetText(i);
	}

	//상단 UI 초기설정
	public void UpperSetUI()
	{
		Image[] images = UpperObj.GetComponentsInChildren<Image>(true);
		foreach (Image img in images)
		{
			switch (img.name)
			{
				case "AttackImage":
					AttackImg = img;
					break;
				case "BuffImg":
					BuffImgs.Add(img);
					break;
			}
		}

		Text[] texts = UpperObj.GetComponentsInChildren<Text>(true);
		foreach (Text txt in texts)
		{
			switch (txt.name)
			{
				case "GoldText":
					GoldText = txt;
					break;
				case "PointText":
					PointText = txt;
					break;
				case "JewelText":
					JewelText = txt;
					break;
				case "AttackText":
					AttackText = txt;
					break;
				case "StageText":
					StageText = txt;
					break;
				case "BuffText":
					BuffTexts.Add(txt);
					break;
				case "GoldBoxCountText":
					GoldBoxCountText = txt;
					break;
			}
		}

		Button[] buttons = UpperObj.GetComponentsInChildren<Button>(true);
		foreach (Button btn in buttons)
		{
			switch (btn.name)
			{
				case "GoldBoxButton":
					// Opens the oldest queued box and removes it from the list even if BoxClick
					// ignores it because the box is already disarmed. An empty list makes the
					// click do nothing.
					btn.onClick.AddListener(() => {
						if(Static.GetInstance.GetRegenManager().RegenBoxList.Count > 0)
                        {
							Static.GetInstance.GetRegenManager().RegenBoxList[0].BoxClick();
							Static.GetInstance.GetRegenManager().RegenBoxList.RemoveAt(0);
							SetGoldBoxCountText();
						}
                    });
					break;
			}
		}


	}
	//골드박스 카운트 표시
	public void SetGoldBoxCountText()
    {
		// Shows blank rather than "0" when no boxes are queued.
		if (Static.GetInstance.GetRegenManager().RegenBoxList.Count > 0)
		{
			GoldBoxCountText.text = Static.GetInstance.GetRegenManager().RegenBoxList.Count.ToString();
		}
		else
		{
			GoldBoxCountText.text = string.Empty;
		}
	}
	public void ShowPlayerBuff()
	{
		// Packs the active buffs into the first free slots. BuffIndex still counts buffs that do
		// not fit, which only matters for the hiding loop below.
		int BuffIndex = 0;
		for (int i = 0; i < Static.GetInstance.PlayerC.record.PlayerBuffs.Length; i++)
		{
			int BuffValue = Static.GetInstance.PlayerC.record.PlayerBuffs[i];
			PLAYER.BUFF buff = (PLAYER.BUFF)i;
			if (BuffValue > 0)
			{
				if(BuffIndex < BuffImgs.Count)
                {
					BuffImgs[BuffIndex].gameObject.SetActive(true);
					BuffImgs[BuffIndex].sprite = Static.GetInstance.GetDataManager().GetPlayerBuff(buff);
					// Integer division by 10: a value of 125 shows "12", and a value of 5 shows
					// "0".
					BuffTexts[BuffIndex].text = string.Format("{0}", BuffValue/10);
				}
				BuffIndex++;
			}
		}
		// Hides the slots left over from the previous call; when BuffIndex exceeds the slot count
		// this loop does not run.
		for(int i = BuffIndex; i < BuffImgs.Count; i++)
        {
			BuffImgs[i].gameObject.SetActive(false);
		}
	}
	public void AllUpperUI()
	{
		SetGoldUI();
		SetPointUI();
		SetJewelUI();
		SetAttackUI();
	}
	//골드 UI 표시(상단 및 퀘스트)
	public void SetGoldUI()
	{
		GoldText.text = Static.GetInstance.PlayerC.record.Gold.ToString();
	}

	//포인트 UI 표시(상단)
	public void SetPointUI()
	{
		PointText.text = Static.GetInstance.PlayerC.record.Point.ToString();
	}

	//보석 UI 표시(상단)
	public void SetJewelUI()
	{
		JewelText.text = Static.GetInstance.PlayerC.record.Jewel.ToString();
	}

	//공격력 UI 표시(상단)
	public void SetAttackUI()
	{
		// The icon follows the equipped weapon index.
		AttackImg.sprite = Static.GetInstance.GetDataManager().GetArrowPanelImg(Static.GetInstance.PlayerC.record.WeaponEquipIndex);
		AttackText.text = Static.GetInstance.PlayerC.record.Attack.ToString();
	}

	//스테이지 UI 표시(상단)
	public void SetStageUI()
	{
		// Inside a dungeon the stage line shows the dungeon name instead of the stage progress.
		if (Static.GetInstance.GetRegenManager().GetDungeonFlag())
		{
			int index = Static.GetInstance.GetRegenManager().GetDungeonIndex();
			StageText.text = Static.GetInstance.GetDungeonManger().GetDungeonName(index);
		}
		else
        {
			if (Static.GetInstance.PlayerC.record.CurrentStage < Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.BOOST_FLOOR))
			{
				// Below the boost floor, two inner indices are taken off both the progress and its
				// maximum. A negative result is shown as 0.
				int index = Static.GetInstance.GetRegenManager().GetInnerIndex() - 2;
				if (index < 0)
					index = 0;

				// For example, inner index 5 shows 3, and inner index 1 shows 0.
				StageText.text = string.Format("스테이지 {0}\n({1}/{2})", Static.GetInstance.PlayerC.record.CurrentStage, index, RegenManager.INNER_MAX_INDEX - 2);
			}
			else
				StageText.text = string.Format("스테이지 {0}\n({1}/{2})", Static.GetInstance.PlayerC.record.CurrentStage, Static.GetInstance.GetRegenManager().GetInnerIndex(), RegenManager.INNER_MAX_INDEX);
		}
	}


	/// <summary>
	/// Picking the already-open panel skips ClosePanelSet but still reactivates it and reruns
	/// ShowInnerPanelSet. The loop also reads PanelButtonImgs[i] for every panel, so that list must
	/// be at least as long as Panels.
	/// </summary>
	public void ShowPanel(UI.PANEL panel)
	{
		//다른 페이지를 클릭시
		if (CurrentPanel != panel)
		{
			//현재 페이지 해지처리를 해줌
			ClosePanelSet();
		}
		//변경후 페이지 처리 해줌
		CurrentPanel = panel;
		for (int i = 0; i < Panels.Length; i++)
		{
			if (i == (int)panel)
			{
				Panels[i].SetActive(true);
				PanelButtonImgs[i].sprite = Static.GetInstance.GetDataManager().EnableSelectButton;
			}
			else
			{
				Panels[i].SetActive(false);
				PanelButtonImgs[i].sprite = Static.GetInstance.GetDataManager().NoneSelectButton;
			}
		}

		ShowInnerPanelSet();
	}

	public void QuestNewImgCheck()
    {
		// Checks the next quest level, the one after the acquired count.
		bool bLevelUp = Static.GetInstance.GetQuestManager().IsQuestLevelup(Static.GetInstance.PlayerC.record.QuestAcquireCount + 1);

		// SetActive is called only when the state actually changes; the same pattern is used in
		// the three checks below.
		if (QuestNewObj.activeSelf != bLevelUp)
			QuestNewObj.SetActive(bLevelUp);
	}

	public void WeaponNewImgCheck()
    {
		bool bLevelUp = Static.GetInstance.GetUIManager().GetWeaponUI().CheckNewUpgrade();
		if (WeaponNewObj.activeSelf != bLevelUp)
			WeaponNewObj.SetActive(bLevelUp);
	}
	public void EventNewImgCheck()
    {
		bool bActive = Static.GetInstance.GetUIManager().GetEventUI().IsCheckEvent();
		if (EventNewObj.activeSelf != bActive)
			EventNewObj.SetActive(bActive);
	}
	public void DungeonNewImgCheck()
    {
		// The dungeon badge shows whenever the record's dungeon count is above zero.
		bool bActive = Static.GetInstance.PlayerC.record.DungeonECount > 0;
		if (DungeonNewObj.activeSelf != bActive)
			DungeonNewObj.SetActive(bActive);
    }
	/// <summary>
	/// Runs every five seconds from SecProcess; it can also be called directly, as the weapon
	/// upgrade path does for the weapon badge.
	/// </summary>
	public void NewImgCheck()
	{
		QuestNewImgCheck();
		WeaponNewImgCheck();
		EventNewImgCheck();
		DungeonNewImgCheck();
	}



}
