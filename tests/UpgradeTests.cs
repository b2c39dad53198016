// Quests, weapons, companions, growth, skills and costumes, played from the start through the panels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests : GameTest
{
	static PlayerController.RecordInfo Rec => Player.record;

	// Closes the message boxes the start queues (version notice, rewards).
	static void CloseMessages()
	{
		for (int i = 0; i < 30; i++)
		{
			Do("wait 0.2");                              // the box shows the next queued message
			// A click reply starting "no button" means no OK is on screen, which ends the loop; at
			// most 30 tries are made.
			if (Do("click OK").StartsWith("no button")) break;
		}
	}

	static void StartAt(string panel)
	{
		Play();
		CloseMessages();
		Do($"click {panel}/PanelButton");
		Do("wait 2");                                    // the rows show eight at a time
	}

	// The texts on screen of the widgets named `name`, in row order (empty texts are not shown).
	static string[] Shown(string name) => Do("screen").Split('\n')
		.Where(l => l.Contains(": ") && l.Substring(0, l.IndexOf(": ")).EndsWith("/" + name))
		.Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();

	static void SetGold(double gold)
	{
		// Init is called before AddGold so the gold becomes exactly the given amount: after
		// SetGold(100), a 10-gold quest leaves 90.
		Rec.Gold.Init();
		Player.AddGold(new GreateValue(ETC.GRATEVALUE_GRADE.NONE, gold));
	}

	static void SetBestStage(int stage) => Rec.SetRecordData(PLAYER.RECORD.MAX_STAGE, stage);

	static EnemyController Enemy => Game.GetRegenManager().GetRegenEnemy();

	/// <summary>
	/// An enemy counts as hurt once its current HP is below its maximum.
	/// </summary>
	static bool Hurt(EnemyController e) => e.EnemyHp.CurrentGValue < e.MaxHp;

	[Fact]
	public void QuestsLevelInOrderForGoldPayOnTheirTimerAndLightTheMarker()
	{
		StartAt("QUEST");
		SetGold(100);
		double enemyGold = Game.GetQuestManager().GetEnemyGold().value;
		// Quest numbers on buttons are 1-based while QuestLevels is 0-based, so button 3 is
		// QuestLevels[2].
		Do("click QuestButton 3");                       // two past the highest held: refused
		Assert.Equal(0, Rec.QuestLevels[2]);
		Do("click QuestButton 1");
		Assert.Equal(1, Rec.QuestLevels[0]);
		Assert.Equal(90, Rec.Gold.CurrentGValue.value, 0);
		Assert.Equal("1Lv", Shown("QuestLevel")[0]);
		// At level 1 the first quest takes 3 s, pays 3 gold, and costs 11 gold to raise again.
		Assert.Equal(new[] { "00:00:03", "3", "11" }, new[] { Shown("TimeText")[0], Shown("GetGoldText")[0], Shown("UpgradeGoldText")[0] });
		Assert.True(Game.GetQuestManager().GetEnemyGold().value > enemyGold);
		GameObject marker = Scene.UIMgr.PanelButtonObj.GetComponentsInChildren<Image>(true).First(i => i.name == "QuestNew").gameObject;
		Assert.True(marker.activeSelf);                  // the next quest (40) is affordable

		Player.SetDelay(PLAYER.DELAY.FIRE, 100000);      // no kills: the gold that comes is the quest's
		double gold = Rec.Gold.CurrentGValue.value;
		System.DateTime due = Rec.QuestDateTimes[0];
		Do("wait 3.5");
		Assert.True(Rec.QuestDateTimes[0] > due);       // paid and set again
		// The only gold gained is the quest's single reward of 3.
		Assert.Equal(gold + 3, Rec.Gold.CurrentGValue.value, 0);
		Do("wait 1");
		Assert.NotEqual("00:00:03", Shown("TimeText")[0]);
		// With no gold, nothing is affordable, so the marker must go dark at the next check.
		SetGold(0);
		Do("wait 5");                                    // the markers are looked at every 5 s
		Assert.False(marker.activeSelf);
	}

	[Fact]
	public void QuestNeedsNegotiationLevelAndDiscountLowersCost()
	{
		StartAt("QUEST");
		SetGold(5e6);
		Rec.QuestAcquireCount = 7;
		Do("wait 1");                                    // the row's lock lifts
		Do("click QuestButton 9");                       // needs negotiation level 4
		Assert.Equal(0, Rec.QuestLevels[8]);
		Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.BUTLER_TRAINING] = 4;
		Do("click QuestButton 9");
		Assert.Equal(1, Rec.QuestLevels[8]);
		// Buying the ninth quest raises the acquire count from 7 to 8.
		Assert.Equal(8, Rec.QuestAcquireCount);

		QuestManager qm = Game.GetQuestManager();
		double full = qm.GetQuestUpgradeGold(0).value;
		Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.DISCOUNT] = 10;   // 10 levels of 10 = 10% off
		Assert.Equal(full * 0.9, qm.GetQuestUpgradeGold(0).value, 3);

		Rec.QuestLevels[0] = 45;                         // the price table ends at level 46
		SetGold(1e17);
		// The first click raises the level to 46 and the second, at the table's end, must not
		// throw and must leave the level at 46.
		Assert.DoesNotContain("Exception", Logged(() => { Do("click QuestButton 1"); Do("click QuestButton 1"); Do("wait 1"); }));
		Assert.Equal(46, Rec.QuestLevels[0]);
	}

	[Fact]
	public void WeaponsUpgradeToTenOpenTheNextOneAndEquipChangesOnlyTheArrow()
	{
		StartAt("WEAPON");
		SetGold(500);
		Do("click WeaponMaxButton");                     // 388 buys levels 2..7, 160 more is too much
		Assert.Equal(7, Rec.WeaponLevels[0]);
		// The attack shown for the first weapon at level 7 is 32.
		Assert.Equal("32", Shown("AttackText")[0]);
		Do("click WeaponButton 2");                      // the next weapon is still shut
		Assert.Equal(0, Rec.WeaponLevels[1]);
		SetGold(2000);
		Do("click WeaponMaxButton");
		Assert.Equal(10, Rec.WeaponLevels[0]);
		Assert.Equal("MAX", Shown("UpgradeGoldText")[0]);
		Do("click WeaponButton 2");
		// Opening the second weapon sets its level to 1, the acquire count to 1, and equips it,
		// giving index 1.
		Assert.Equal((1, 1, 1), (Rec.WeaponLevels[1], Rec.WeaponAcquireCount, Rec.WeaponEquipIndex));
		Assert.Equal("48", Shown("AttackText")[0]);

		Do("click EquipButton 1");
		Do("wait 0.2");
		// Declining the box keeps the second weapon equipped.
		Do("click No");
		Assert.Equal(1, Rec.WeaponEquipIndex);
		Do("click EquipButton 1");
		Do("wait 0.2");
		Assert.Contains("착용", Shown("MsgBoxText")[0]);
		Do("click Yes");
		Assert.Equal(0, Rec.WeaponEquipIndex);
		// Equipping the first weapon leaves the shown attack at 48 and only swaps the arrow image.
		Assert.Equal("48", Shown("AttackText")[0]);
		Assert.Equal("Arrow0", Game.GetDataManager().GetArrowImg(Rec.WeaponEquipIndex).name);
	}

	[Fact]
	public void CompanionsAreHiredForJewelsAndActOnTheirTimers()
	{
		StartAt("FRIEND");
		for (int i = 1; i <= 5; i++) Do($"click FriendButton {i}");
		// Hiring all five companions costs 220 of the starting 1000 jewels, leaving 780.
		Assert.Equal(1000 - 20 - 30 - 40 - 50 - 80, Rec.Jewel);
		Assert.All(Rec.FriendLevels, l => Assert.Equal(1, l));
		Do("wait 0.3");                                  // the bars count down (the warlock has none)
		Assert.All(new[] { "Burtler", "Monk", "Magician", "Priest" }, f => Assert.Matches(@"^\d+(\.\d)?$", Shown(f + "Bar/BarText")[0]));
		Do("click FriendButton 2");
		Do("click FriendButton 2");
		Assert.Equal(780 - 30 - 40, Rec.Jewel);         // price rises per level
		// FriendLevels[1] is companion 2. Setting it to 30 reaches the maximum, so after a refresh
		// its price shows MAX and a further click spends nothing.
		Rec.FriendLevels[1] = 30;
		Do("click FriendButton 1");
		Assert.Equal("MAX", Shown("UpgradeJewelText")[1]);
		int jewel = Rec.Jewel;
		Do("click FriendButton 2");
		Assert.Equal(jewel, Rec.Jewel);

		// The priest's turn: a buff.
		Rec.FriendDelays[3] = 1;
		// The loop waits up to 30 s for an enemy to come within the archer's range.
		for (int i = 0; i < 60 && !Player.RangeCheck(); i++) Do("wait 0.5");
		Do("wait 0.5");
		Assert.True(Player.IsBuff(PLAYER.BUFF.ATTACK_BUFF) || Player.IsBuff(PLAYER.BUFF.CRITICAL_BUFF));
		Assert.Matches(@"^\d+$", Shown("PriestBar/BarText")[0]);

		// The monk's and the magician's balls hurt the enemy while the archer holds fire.
		foreach (int f in new[] { 1, 2 })
		{
			for (int i = 0; i < 60 && !Player.RangeCheck(); i++) Do("wait 0.5");
			// The enemy gets a small HP and the archer's fire is delayed, so any damage can only
			// come from the companion under test.
			Enemy.SetHpInfo(new GreateValue(ETC.GRATEVALUE_GRADE.A, 5));
			Player.SetDelay(PLAYER.DELAY.FIRE, 100000);
			Rec.FriendDelays[f] = 1;
			Do("wait 1.5");
			Assert.True(Hurt(Enemy), "companion " + f);
		}

		// The butler collects a quest reward.
		Rec.FriendDelays[0] = 1;
		Do("wait 0.3");
		// After acting, the butler's delay is set above 250, and a "+3" view text appears.
		Assert.True(Rec.FriendDelays[0] > 250);
		Assert.Contains(Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Text>(false)), t => t.name == "ViewText" && t.text == "+3");
	}

	[Fact]
	public void WarlockStrikesEachNewEnemy()
	{
		StartAt("FRIEND");
		Do("click FriendButton 5");
		EnemyController first = Enemy;
		// The loop waits up to 10 for an enemy other than the first, since the warlock acts on new
		// enemies.
		Until(() => Enemy != first && Enemy != null, 10);
		Enemy.SetHpInfo(new GreateValue(ETC.GRATEVALUE_GRADE.A, 5));   // 1..3% of a small HP rounds to 0
		Do("wait 0.6");
		// The enemy is out of the archer's reach, so its damage is the warlock's.
		Assert.False(Player.RangeCheck());               // out of the archer's reach
		Assert.True(Hurt(Enemy));
	}

	[Fact]
	public void GrowthUpgradesWithPointsOrJewelsFromTheNeededStageUpToMax()
	{
		StartAt("GROWTH");
		string attack = Shown("AttackText")[0];
		Do("click GrowthButton 1");
		Do("click 10GrowthButton 1");
		Assert.Equal(11, Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.POWER_UP]);
		// One level costs 10 points and the next ten cost 550, both taken from the starting 50000.
		Assert.Equal(50000 - 10 - 550, Rec.Point);
		Assert.NotEqual(attack, Shown("AttackText")[0]);
		Do("click GrowthButton 7");                      // gem power up
		Assert.Equal(1000 - 10, Rec.Jewel);
		Do("click GrowthButton 3");                      // critical chance needs stage 10
		Assert.Equal(0, Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.CRITICAL_UP]);
		// The refused upgrade spends no points.
		Assert.Equal(50000 - 560, Rec.Point);
		SetBestStage(500);
		Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.ATTACKSPEED_UP] = 19;
		// From level 19 the ten-level button can only reach 20, which is the maximum.
		Do("click 10GrowthButton 4");
		Assert.Equal(20, Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.ATTACKSPEED_UP]);
		Assert.Equal("Lv MAX", Shown("GrowthLevel")[3]);
		Assert.Equal("MAX", Shown("UpgradePointText")[3]);
	}

	[Fact]
	public void GrowthEffectsReachWhatReadsThem()
	{
		Play();
		// G sets a growth level and rebuilds the stats with MakeStat, so each assertion reads the
		// recomputed value.
		int G(PLAYER.GROWTH_TYPE t, int level) { Rec.GrowthLevels[(int)t] = level; Player.MakeStat(); return 0; }
		G(PLAYER.GROWTH_TYPE.ATTACKSPEED_UP, 10);
		// Ten levels of attack speed take 20 off the fire delay of 100.
		Assert.Equal(100 - 20, Player.info.FireDelay);
		G(PLAYER.GROWTH_TYPE.CRITICAL_UP, 10);
		Assert.Equal(50 + 50, Player.info.CriticalPer);
		G(PLAYER.GROWTH_TYPE.QUEST_TIME, 25);             // 25% shorter
		// The quest's shortened time times 100, divided by its base time, gives the percentage
		// left: 75 for 25% off.
		Assert.Equal(75, Game.GetQuestManager().GetQuestSecTime(6) * 100 / Game.GetQuestManager().QuestList[6].time);
		double weaponCost = Game.GetWeaponManager().GetWeaponUpgradeGold(0, 1).value;
		G(PLAYER.GROWTH_TYPE.DISCOUNT, 50);
		Assert.Equal(weaponCost * 0.5, Game.GetWeaponManager().GetWeaponUpgradeGold(0, 1).value, 3);
		Rec.CurrentStage = 100;
		int points = Game.GetReviveManager().GetRevivePoint();
		G(PLAYER.GROWTH_TYPE.REVIVE_LOAD, 2);
		Assert.True(Game.GetReviveManager().GetRevivePoint() > points);
		Rec.CurrentStage = 1;
		G(PLAYER.GROWTH_TYPE.BOOST_FLOOR, 1);            // floors below 10 skip two enemies
		Until(() => Rec.CurrentStage != 1, 50);
		Assert.Equal(2, Rec.CurrentStage);
		// Starting from stage 1, the boost moves the stage to 2 with the inner index at 3 or more.
		Assert.True(Game.GetRegenManager().GetInnerIndex() >= 3);
	}

	[Fact]
	public void SkillsUpgradeFromTheirStageAndTheCopySkillBringsOutAFiringCopy()
	{
		StartAt("SKILL");
		Do("click SkillButton 1");
		Do("wait 0.3");
		Assert.Contains("20스테이지", Shown("MsgBoxText")[0]);
		Assert.Equal(0, Rec.SkillLevels[0]);
		Do("click OK");
		SetBestStage(100);
		Player.MakeSkillPoint();
		// A best stage of 100 at one point per 50 stages gives 2 skill points.
		Assert.Equal(2, Rec.SkillPoint);                  // one per 50 best stages
		Do("click SkillButton 1");
		Assert.Equal(1, Rec.SkillLevels[0]);
		// The first skill level costs 30 points.
		Assert.Equal(50000 - 30, Rec.Point);
		Assert.Equal("Lv 1", Shown("SkillLevel")[0]);

		Assert.False(Game.PlayerCopy.gameObject.activeSelf);
		Do("click SkillButton 6");
		Assert.Equal(1, Rec.SkillLevels[(int)SKILL.TYPE.COPY_CHAR]);
		void CopyFires()
		{
			PlayerController copy = Game.PlayerCopy;
			Assert.True(copy.gameObject.activeSelf);
			EnemyController big = null;
			for (int i = 0; i < 40 && !copy.PlayerHandAnim.GetBool("Fire"); i++)
			{
				Do("wait 0.5");
				// Each enemy is given a small HP once, when it is new and within range, while the
				// loop waits up to 20 s for the copy's fire animation.
				if (Enemy != big && Player.RangeCheck()) (big = Enemy).SetHpInfo(new GreateValue(ETC.GRATEVALUE_GRADE.A, 5));
			}
			Assert.True(copy.PlayerHandAnim.GetBool("Fire"));
		}
		CopyFires();
		Do("quit");
		// After quitting, a fresh Play must bring the copy back from the saved skill level.
		Play();                                          // a start that loads the skill
		CopyFires();
	}

	[Fact]
	public void CostumesAreBoughtForJewelsFromTheirStageAndDressTheArcher()
	{
		StartAt("COSTUME");
		Do("click CostumeButton 1");                     // frog: stage 30
		// Without the needed stage, the purchase is refused and the jewels stay at 1000.
		Assert.Equal((0, 1000), (Rec.CostumeLevels[1], Rec.Jewel));
		SetBestStage(30);
		Do("click CostumeButton 1");
		Assert.Equal((1, 900), (Rec.CostumeLevels[1], Rec.Jewel));
		Assert.Equal("구매완료", Shown("UpgradePointText")[0]);
		// Equip button 2 is costume index 1, the frog bought above.
		Do("click EquipButton 2");
		Assert.Equal(1, Rec.CostumeIndex);
		Assert.Equal("Head1", Player.GetComponentsInChildren<SpriteRenderer>().First(s => s.name == "Head").sprite.name);
	}

	[Fact]
	public void CostumeEffectsReachWhatReadsThem()
	{
		Play();
		void Own(PLAYER.COSTUME c) { Rec.CostumeLevels[(int)c] = 1; Player.MakeStat(); }
		int crit = Player.info.CriticalPer;
		Own(PLAYER.COSTUME.SKELETON);
		// Owning the skeleton adds 100 to the critical value.
		Assert.Equal(crit + 100, Player.info.CriticalPer);
		double attack = Rec.Attack.CurrentGValue.value;
		Own(PLAYER.COSTUME.GENERAL);
		Assert.True(Rec.Attack.CurrentGValue.value > attack);
		Own(PLAYER.COSTUME.RAP);
		Assert.Equal(10f, Player.GetAttackBuffValue());
		// The quest-reward growth level is set before the reward is read, so the devil's effect is
		// compared on the same base.
		Rec.GrowthLevels[(int)PLAYER.GROWTH_TYPE.QUEST_REWARD_UP] = 50;
		double reward = Game.GetQuestManager().GetQuestRewardGold(3).value;
		Own(PLAYER.COSTUME.DEVIL);
		Assert.True(Game.GetQuestManager().GetQuestRewardGold(3).value > reward);
	}
}
