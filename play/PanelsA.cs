// The main scene's quest, weapon, companion, growth, store and revive panels: each panel object with its
// UI class and the named rows and widgets that the class finds, in the order it indexes them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// Builds one row per quest, MAX_QUEST_COUNT in all. Each row's children are made in the order
	/// QuestUI indexes them, so reordering the calls shifts what each index finds.
	/// </summary>
	static GameObject QuestPanel(Transform parent)
	{
		GameObject panel = Build.Obj("QuestPanel", parent);
		QuestUI ui = panel.AddComponent<QuestUI>();
		ui.QuestPanel = panel;
		// Build.List returns the transform the rows go under and sets ui.ListRect through the out
		// argument.
		Transform list = Build.List(panel, out ui.ListRect);
		for (int i = 0; i < (int)PLAYER.DATA.MAX_QUEST_COUNT; i++)
		{
			Transform row = Build.Image("QuestLine", list).transform;
			Build.Image("QuestImg", row);
			Build.Texts(row, "QuestName", "QuestLevel", "QuestNeed", "TimeText", "GetGoldText");
			Build.Bar("FrontBar", row);
			Build.Button("QuestButton", row, "PlusGoldText", "UpgradeGoldText");
			Build.Image("OffImg", row);
		}
		return panel;
	}

	static GameObject WeaponPanel(Transform parent)
	{
		GameObject panel = Build.Obj("WeaponPanel", parent);
		WeaponUI ui = panel.AddComponent<WeaponUI>();
		ui.WeaponPanel = panel;
		Transform list = Build.List(panel, out ui.ListRect);
		// Fixed at 65 rows rather than taken from an enum count, as the other lists are.
		for (int i = 0; i < 65; i++)
		{
			Transform row = Build.Image("WeaponLine", list).transform;
			// WeaponImg and EquipText are children of the equip button, not of the row itself.
			Transform equip = Build.Button("EquipButton", row).transform;
			Build.Image("WeaponImg", equip);
			Build.Text("EquipText", equip, "Equipped");
			Build.Texts(row, "WeaponName", "WeaponLevel", "Attack", "PlusAttackText");
			Build.Button("WeaponButton", row, "UpgradeGoldText");
			Build.Button("WeaponMaxButton", row, "MaxUpgradeText", "MaxUpgradeGoldText");
			Build.Image("OffImg", row);
		}
		return panel;
	}

	/// <summary>
	/// Each name becomes a child of FriendObj and, with "Bar" added, a child of FriendBar, as
	/// "MonkBar". Renaming one entry renames both objects.
	/// </summary>
	static readonly string[] FriendNamesA = { "Burtler", "Monk", "Magician", "Priest", "Warlock" };

	static GameObject FriendPanel(Transform parent)
	{
		GameObject panel = Build.Obj("FriendPanel", parent);
		FriendUI ui = panel.AddComponent<FriendUI>();
		ui.FriendPanel = panel;
		// A plain object, not Build.List, so FriendUI gets no ListRect.
		Transform list = Build.Obj("List", panel.transform).transform;
		// One row per companion name, five in all.
		foreach (string f in FriendNamesA)
		{
			Transform row = Build.Obj("FriendLine", list).transform;
			Build.Image("FriendImg", row);
			Build.Texts(row, "FriendName", "FriendLevel", "FriendAbility", "FriendTime", "FriendAttack", "FreeText");
			Build.Button("FriendButton", row, "UpgradeJewelText");
		}
		// The companions in play and their cooldown bars, in FRIEND_TYPE order.
		ui.FriendObj = Build.Obj("FriendObj", panel.transform);
		ui.FriendBar = Build.Obj("FriendBar", panel.transform);
		foreach (string f in FriendNamesA)
		{
			Build.Obj(f, ui.FriendObj.transform);
			Transform bar = Build.Obj(f + "Bar", ui.FriendBar.transform).transform;
			Build.Bar("Front", bar);
			Build.Text("BarText", bar);
		}
		return panel;
	}

	static GameObject GrowthPanel(Transform parent)
	{
		GameObject panel = Build.Obj("GrowthPanel", parent);
		GrowthUI ui = panel.AddComponent<GrowthUI>();
		ui.GrowthPanel = panel;
		Transform list = Build.List(panel, out ui.ListRect);
		for (int i = 0; i < (int)PLAYER.GROWTH_TYPE.MAX; i++)
		{
			Transform row = Build.Image("GrowthLine", list).transform;
			Build.Image("GrowthImg", row);
			Build.Texts(row, "GrowthName", "GrowthLevel", "GrowthAbility", "GrowthStat", "GrowthStage");
			// The UpgradePoint image sits under GrowthButton, not directly under the row.
			Build.Image("UpgradePoint", Build.Button("GrowthButton", row, "UpgradePointText").transform);
			Build.Button("10GrowthButton", row, "10LevelUpCount", "10UpgradePointText");
		}
		return panel;
	}

	static GameObject StorePanel(Transform parent)
	{
		GameObject panel = Build.Obj("StorePanel", parent);
		StoreUI ui = panel.AddComponent<StoreUI>();
		// Tab buttons in UI.STOREPANEL order; the offer-wall tab has no panel of its own.
		ui.StoreButtonObj = Build.Obj("StoreButtonObj", panel.transform);
		// One tab per UI.STOREPANEL value, all with the same object name, so only their order
		// tells them apart.
		for (int i = 0; i < (int)UI.STOREPANEL.MAX; i++)
			Build.Button("PanelButton", ui.StoreButtonObj.transform, "PanelButtonText");
		// counts and names are parallel. Entry p fills StorePanels[p]: items, then jewels, then
		// packages.
		int[] counts = { (int)PLAYER.STORE_ITEM.MAX, (int)PLAYER.STORE_JEWEL.MAX, (int)PLAYER.STORE_PACKAGE.MAX };
		string[] names = { "ItemPanel", "JewelPanel", "PackagePanel" };
		ui.StorePanels = new GameObject[counts.Length];
		for (int p = 0; p < counts.Length; p++)
		{
			ui.StorePanels[p] = Build.Obj(names[p], panel.transform);
			for (int i = 0; i < counts[p]; i++)
			{
				Transform row = Build.Obj("StoreLine", ui.StorePanels[p].transform).transform;
				Build.Image("StoreImg", row);
				Build.Texts(row, "StoreName", "StoreScript");
				// The PointType image sits under StoreButton.
				Build.Image("PointType", Build.Button("StoreButton", row, "PointText").transform);
			}
		}
		return panel;
	}

	/// <summary>
	/// A single screen with no list: three texts and two buttons.
	/// </summary>
	static GameObject RevivePanel(Transform parent)
	{
		GameObject panel = Build.Obj("RevivePanel", parent);
		ReviveUI ui = panel.AddComponent<ReviveUI>();
		ui.RevivePanel = panel;
		Build.Texts(panel.transform, "Explain", "CompleteStateText", "RevivePointText");
		Build.Button("ReviveButton", panel.transform, "ReviveButtonText");
		Build.Button("ReviveButtonJewel", panel.transform, "ReviveButtonJewelText");
		return panel;
	}
}
