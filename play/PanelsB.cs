// The main scene's skill, stat, ranking (options), costume, event and dungeon panels, built in code:
// each one holds the named rows and widgets that its UI class finds, in the order it indexes them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	// Dungeon rows: one per BOSS row of the dungeon table (8, one per treasure).
	const int DungeonRowsB = 8;

	// A button whose text shows a fixed label.
	static void LabelButton(string name, Transform parent, string label) => Build.Button(name, parent, "Text").GetComponentInChildren<Text>(true).text = label;

	// Two tab buttons named PanelButton, each with a text, as the panels with inner tabs index them.
	static GameObject TabsB(string name, Transform parent)
	{
		GameObject obj = Build.Obj(name, parent);
		Build.Button("PanelButton", obj.transform, "Text");
		Build.Button("PanelButton", obj.transform, "Text");
		return obj;
	}

	static GameObject SkillPanel(Transform parent)
	{
		GameObject panel = Build.Obj("SkillPanel", parent);
		SkillUI ui = panel.AddComponent<SkillUI>();
		Transform list = Build.List(panel, out ui.ListRect);
		for (int i = 0; i < (int)SKILL.TYPE.MAX; i++)
		{
			Transform row = Build.Image("SkillLine", list).transform;
			Build.Image("SkillImg", row);
			Build.Texts(row, "SkillName", "SkillAbility", "SkillStat", "SkillLevel", "SkillStage");
			Build.Button("SkillButton", row, "UpgradePointText");
		}
		ui.SkillPanel = panel;
		return panel;
	}

	static GameObject StatPanel(Transform parent)
	{
		GameObject panel = Build.Obj("StatPanel", parent);
		StatUI ui = panel.AddComponent<StatUI>();
		for (int i = 0; i < (int)UI.STAT_TEXT.MAX; i++)
		{
			Transform row = Build.Obj("StatLine", panel.transform).transform;
			Build.Text("StatStaticText", row);
			Build.Text("DynamicText", row);
		}
		ui.StatPanel = panel;
		return panel;
	}

	static GameObject RankingPanel(Transform parent)
	{
		GameObject panel = Build.Obj("RankingPanel", parent);
		RankingUI ui = panel.AddComponent<RankingUI>();
		Transform p = panel.transform;
		Build.Text("GoogleExplainText", p);
		Build.Text("DynamicText", p);
		Build.Button("Login", p, "Text");
		LabelButton("RankButton", p, "Rank");
		Build.Button("SaveButton", p, "Text");
		Build.Button("LoadButton", p, "Text");
		LabelButton("KoreanButton", p, "한국어");
		LabelButton("EnglishButton", p, "English");
		// One sound row per PLAYER.SOUNDOPTION, in that order.
		for (int i = 0; i < (int)PLAYER.SOUNDOPTION.MAX; i++)
		{
			Transform row = Build.Obj(((PLAYER.SOUNDOPTION)i).ToString(), p).transform;
			LabelButton("MinusButton", row, "-");
			Transform back = Build.Image("BackBar", row).transform;
			Build.Bar("FrontBar", back);
			Build.Text("BarText", row);
			LabelButton("PlusButton", row, "+");
			Build.Image("MuteImage", Build.Button("MuteButton", row).transform);
		}
		ui.RankPanel = panel;
		return panel;
	}

	static GameObject CostumePanel(Transform parent)
	{
		GameObject panel = Build.Obj("CostumePanel", parent);
		CostumeUI ui = panel.AddComponent<CostumeUI>();
		Transform list = Build.List(panel, out ui.ListRect);
		for (int i = 0; i < (int)PLAYER.COSTUME.MAX; i++)
		{
			Transform row = Build.Image("CostumeLine", list).transform;
			Build.Image("CostumeImg", row);
			Build.Texts(row, "CostumeName", "CostumeStage", "CostumeStat");
			Transform buy = Build.Button("CostumeButton", row, "UpgradePointText").transform;
			Build.Image("UpgradePoint", buy);
			Build.Button("EquipButton", row, "EquipText");
		}
		ui.CostumePanel = panel;
		return panel;
	}

	static GameObject EventPanel(Transform parent)
	{
		GameObject panel = Build.Obj("EventPanel", parent);
		EventUI ui = panel.AddComponent<EventUI>();
		Transform p = panel.transform;
		ui.EventButtonObj = TabsB("EventButtonObj", p);
		ui.StaticPlayTime = Build.Text("StaticPlayTime", p);
		ui.PlayTime = Build.Text("PlayTime", p);
		// EventPanels in UI.EVENTPANEL order: the connect rewards (one row per ConnectEvents slot), the coupon.
		GameObject connect = Build.Obj("ConnectPanel", p);
		for (int i = 0; i < 6; i++)
		{
			Transform row = Build.Obj("ConnectEventLine", connect.transform).transform;
			Build.Image("ConnectEventImg", row);
			Build.Text("ConnectEventName", row);
			Build.Text("ConnectEventExplain", row);
			Build.Button("ConnectEventButton", row, "Text");
			Build.Text("ConnectEventComplete", row, "Complete").gameObject.SetActive(false);
		}
		GameObject coupon = Build.Obj("CouponPanel", p, false);
		Build.Text("CouponText", Build.Image("CouponInput", coupon.transform).transform);
		LabelButton("OKButton", coupon.transform, "OK");
		ui.EventPanels = new[] { connect, coupon };
		ui.EventPanel = panel;
		return panel;
	}

	static GameObject DungeonPanel(Transform parent)
	{
		GameObject panel = Build.Obj("DungeonPanel", parent);
		DungeonUI ui = panel.AddComponent<DungeonUI>();
		Transform p = panel.transform;
		GameObject top = TabsB("DungeonButtonObj", p);
		Build.Texts(top.transform, "EnterText", "EnterTimeText", "SkullText");
		ScrollRect scroll = Build.Comp<ScrollRect>("Scroll", p);
		// DungeonPanels in UI.DUNGEONPANEL order: the dungeon list, the treasure list (one row per PLAYER.TREASURE).
		GameObject dungeons = Build.Obj("DungeonList", scroll.transform);
		for (int i = 0; i < DungeonRowsB; i++)
		{
			Transform row = Build.Obj("DungeonLine", dungeons.transform).transform;
			Build.Image("DungeonImg", row);
			Build.Texts(row, "DungeonName", "DungeonExplain", "DungeonPoint");
			Build.Button("DungeonButton", row, "EnterText");
			Build.Image("OffImg", row);
		}
		GameObject treasures = Build.Obj("TreasureList", scroll.transform, false);
		for (int i = 0; i < (int)PLAYER.TREASURE.MAX; i++)
		{
			Transform row = Build.Obj("TreasureLine", treasures.transform).transform;
			Build.Image("TreasureImg", row);
			Build.Texts(row, "TreasureName", "TreasureExplain", "TreasureLevel", "TreasureValue", "TreasureNeed");
			Build.Button("TreasureButton", row, "UpgradeSkullText");
			Build.Image("OffImg", row);
		}
		ui.DungeonButtonObj = top;
		ui.DungeonPanels = new[] { dungeons, treasures };
		ui.scroll_rect = scroll;
		return panel;
	}
}
