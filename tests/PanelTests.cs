// Revive, stats, ranking and options, events, dungeon and treasures, played through the start's typed commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
	static GreateValue Attack => Player.record.Attack.CurrentGValue;

	/// <summary>
	/// The prefix "MsgBox/MsgBoxText: " is 19 characters long, hence Substring(19). The result is
	/// null when no box is on screen.
	/// </summary>
	static string Box() => Do("screen").Split('\n').FirstOrDefault(l => l.StartsWith("MsgBox/MsgBoxText: "))?.Substring(19);

	// Closes the message boxes in turn until one holds `part`, presses `button` on it and returns its text (null if none came).
	static string Answer(string part, string button = "OK")
	{
		// 25 polls of 0.2 s give each box about 5 s of game time to appear.
		for (int i = 0; i < 25; i++)
		{
			Do("wait 0.2");
			string box = Box();
			if (box == null) continue;
			// Clicked keeps what pressing the button logged, for tests that check a service's
			// answer.
			if (box.Contains(part)) { Clicked = Logged(() => Do("click " + button)); return box; }
			// A box with no OK button has a Yes/No choice, and it is answered No.
			if (Do("click OK").StartsWith("no button")) Do("click No");
		}
		return null;
	}

	/// <summary>
	/// Set only by Answer when it presses a button; it keeps the last value until then.
	/// </summary>
	static string Clicked;

	/// <summary>
	/// First throws when no line has that path, so a missing label fails the test.
	/// </summary>
	static string Line(string screen, string path) => screen.Split('\n').First(l => l.Contains(path + ": "));

	[Fact]
	public void ReviveFromStage100PaysPointsRestartsKeepsGrowthSkillsAndCostumesAndWaits20Minutes()
	{
		Play();
		Do("click REVIVE/PanelButton");
		Assert.Contains("100스테이지부터 환생이 가능합니다.", Do("screen"));
		Assert.EndsWith(": 0", Line(Do("screen"), "RevivePointText"));
		Do("click ReviveButton");
		// Below stage 100 the button shows no revive box.
		Assert.Null(Answer("[환생]"));

		Player.record.CurrentStage = 100;
		Player.record.WeaponAcquireCount = 3;
		Player.record.WeaponLevels[3] = 7;
		Player.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.ETERNAL] = 1;
		Player.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.POWER_UP] = 4;
		Player.record.SkillLevels[0] = 2;
		Player.record.CostumeLevels[1] = 1;
		long points = Player.record.Point;
		// Switching to the quest panel and back redraws the revive panel with the new stage.
		Do("click QUEST/PanelButton");
		Do("click REVIVE/PanelButton");
		Assert.Contains("완료스테이지 : 100(+0)", Do("screen"));
		Assert.EndsWith(": 100", Line(Do("screen"), "RevivePointText"));
		Do("click ReviveButton");
		Assert.Contains("포인트 100을 지급받았습니다", Answer("[환생]"));
		Assert.Equal(points + 100, Player.record.Point);
		Assert.Equal(1, Player.record.CurrentStage);
		Assert.Equal(0, Player.record.WeaponAcquireCount);
		Assert.Equal(0, Player.record.WeaponLevels[3]);
		// Growth, skills and costumes keep their levels, while weapons go back to none.
		Assert.Equal((4, 2, 1), (Player.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.POWER_UP], Player.record.SkillLevels[0], Player.record.CostumeLevels[1]));
		Assert.Equal(new[] { 5, 5, 0 }, Player.record.QuestLevels.Take(3));
		Assert.Equal(1, Player.record.GetRecordData(PLAYER.RECORD.REVIVE_COUNT));

		// Within 20 minutes of a revive: refused, with the time left.
		Player.record.CurrentStage = 100;
		Do("click ReviveButton");
		// The screen dump joins the box's lines with " | ", so they are split back before
		// matching. Right after the revive the time left is 20:00 or a little under.
		Assert.Matches(@"20분간 환생 할 수 없습니다\.\n(19:[0-5]\d|20:00) 남음", Answer("20분간").Replace(" | ", "\n"));
		Assert.Equal(points + 100, Player.record.Point);
		Assert.Equal(100, Player.record.CurrentStage);
	}

	[Fact]
	public void JewelRevivePays300JewelsForDoublePointsAndRefusesWithoutThem()
	{
		Play();
		Player.record.CurrentStage = 110;
		Do("click REVIVE/PanelButton");
		// 10 to the power 1.73 is about 53.70. That makes 110 + 53.70 = 163.70, and the cast to
		// int cuts it to 163.
		int pay = (int)(110 + Math.Pow(10, 1.73f));
		Assert.EndsWith(": " + pay, Line(Do("screen"), "RevivePointText"));
		// One jewel short of the 300 the button costs: the stage and points stay as they were.
		Player.record.Jewel = 299;
		long points = Player.record.Point;
		Do("click ReviveButtonJewel");
		Assert.Equal(110, Player.record.CurrentStage);
		Assert.Equal(points, Player.record.Point);

		Player.record.Jewel = 1000;
		Do("click ReviveButtonJewel");
		// The jewel revive pays twice the shown points, 2 × 163 = 326, and takes 300 of the 1000
		// jewels.
		Assert.Contains($"포인트 {pay * 2}을", Answer("[환생]"));
		Assert.Equal(700, Player.record.Jewel);
		Assert.Equal(points + pay * 2, Player.record.Point);
		Assert.Equal(1, Player.record.CurrentStage);
	}

	[Fact]
	public void StatsShowTimeStagesAttackRevivesGatheredCriticalAndCompanions()
	{
		Play();
		Do("wait 65");
		Do("click STAT/PanelButton");
		string s = Do("screen");
		string[] labels = { "플레이 시간", "최고 스테이지", "최고 공격력", "환생 횟수", "누적 스테이지", "누적 포인트", "누적 골드", "누적 보석",
			"치명타 확률", "치명타 공격력", "수도승 공격력", "마법사 공격력" };
		// StatPanel lines alternate label and value, so label i is at 2i and its value at 2i + 1.
		string[] lines = s.Split('\n').Where(l => l.StartsWith("StatPanel/")).ToArray();
		for (int i = 0; i < labels.Length; i++)
			Assert.EndsWith(": " + labels[i], lines[2 * i]);
		string V(int i) => lines[2 * i + 1].Substring(lines[2 * i + 1].IndexOf(": ") + 2);
		// 65 s of play is shown as 00:01:0x.
		Assert.Matches(@"^00:01:0\d$", V(0));
		Assert.Equal(Player.record.GetRecordData(PLAYER.RECORD.MAX_STAGE).ToString(), V(1));
		Assert.Equal("0", V(3));
		Assert.Equal(Player.record.RecordGold.ToString(), V(6));
		Assert.Equal("5.0%", V(8));
		// Critical attack is 2.5 times the attack; its ".0" is removed so the text matches
		// GreateValue's ToString.
		Assert.Equal((Attack * 2.5f).ToString(), V(9).Replace(".0", ""));
		Assert.StartsWith(Attack.ToString(), V(10));
	}

	[Fact]
	public void LoginRankSaveAndLoadTheCloudSlotWithThe30MinuteWait()
	{
		Play();
		Do("click RANKING/PanelButton");
		Assert.Contains("[log] Play Games: signed in", Logged(() => Do("click Login")));
		Assert.Matches(@"Leaderboard \S+: \d+\n.*Leaderboard \S+: \d+", Logged(() => Do("click RankButton")));
		Do("click SaveButton");
		Assert.NotNull(Answer("클라우드에 저장하시겠습니까", "Yes"));
		Assert.Contains("[log] Play Games: saved game SaveArcher3_EL written", Clicked);
		long points = Player.record.Point;
		// Points set to 5 before the load, so the load below must bring back the saved amount.
		Player.record.Point = 5;
		Do("click LoadButton");
		Assert.NotNull(Answer("불러오시겠습니까", "Yes"));
		// The load asks twice: first to confirm, then with a Max Stage comparison.
		Assert.Contains("Max Stage", Answer("Max Stage", "Yes"));
		Assert.Equal(points, Player.record.Point);
		Do("click LoadButton");
		// A second load within 30 minutes is refused and shows the seconds left.
		Assert.Contains("30분이 부여됩니다", Answer("초 남았습니다"));
	}

	[Fact]
	public void LanguageButtonsChangeThePanelsAndSoundButtonsChangeVolumes()
	{
		Play();
		Do("click RANKING/PanelButton");
		Do("click EnglishButton");
		Assert.Contains("SaveButton/Text: Save", Do("screen"));
		Do("click REVIVE/PanelButton");
		Assert.Contains("ReviveButtonText: Reincarnation", Do("screen"));
		Do("click RANKING/PanelButton");
		Do("click KoreanButton");
		Assert.Contains("SaveButton/Text: 저장", Do("screen"));
		Do("click REVIVE/PanelButton");
		Assert.Contains("ReviveButtonText: 환생하기", Do("screen"));

		Do("click RANKING/PanelButton");
		Do("click BGM/MinusButton");
		Do("click BGM/MinusButton");
		// Each minus step is 10, so two presses from 100 give 80/100.
		Assert.Contains("BGM/BarText: 80/100", Do("screen"));
		for (int i = 0; i < 5; i++) Do("click BGM/PlusButton");
		// Five plus presses from 80 stop at 10, the stored value for 100/100.
		Assert.Equal(10, Player.record.SoundValue[(int)PLAYER.SOUNDOPTION.BGM]);
		// Twelve minus presses from 10 stop at 0.
		for (int i = 0; i < 12; i++) Do("click OTHER/MinusButton");
		Assert.Contains("OTHER/BarText: 0/100", Do("screen"));
		Assert.Equal(0, Player.record.SoundValue[(int)PLAYER.SOUNDOPTION.OTHER]);
		var bars = Scene.UIMgr.GetRankingUI().RankPanel.GetComponentsInChildren<CoolTimeButton>(true);
		// The bars come in order, BGM full and OTHER empty.
		Assert.Equal(new[] { 1f, 0f }, bars.Select(b => b.GetComponent<UnityEngine.UI.Image>().fillAmount));
		Do("click OTHER/MuteButton");
		Assert.True(Player.record.SoundMute[(int)PLAYER.SOUNDOPTION.OTHER]);
		Assert.False(Scene.UIMgr.GetRankingUI().RankPanel.GetComponentsInChildren<UnityEngine.UI.Image>(true).Where(i => i.name == "MuteImage").Last().gameObject.activeSelf);
	}

	[Fact]
	public void ConnectRewardPaysOnceAfterItsMinutesAndCouponsPayOnce()
	{
		Play();
		Do("click EVENT/PanelButton");
		Do("click ConnectEventButton");
		// Before its 15 minutes the first reward is not paid.
		Assert.False(Player.record.ConnectEvents[0]);
		Do("wait 901");
		Do("click EVENT/PanelButton");
		Assert.Matches("PlayTime: 00:15:0", Do("screen"));
		// No box holds "never", so this only closes every box shown within about 5 s.
		Answer("never");
		int jewels = Player.record.Jewel;
		Do("click ConnectEventButton");
		Assert.Contains("15분 보상 10 보석", Answer("15분 보상"));
		Do("click ConnectEventButton");
		// A second click on the same reward shows no box and pays nothing.
		Assert.Null(Answer("15분 보상"));
		Assert.Equal(jewels + 10, Player.record.Jewel);
		Do("click ConnectEventButton 2");
		// The second reward is still closed after 15 minutes.
		Assert.False(Player.record.ConnectEvents[1]);

		Do("click EventButtonObj/PanelButton 2");
		Do("type CouponText cafe_0807");
		jewels = Player.record.Jewel;
		Do("click OKButton");
		Assert.Contains("보석 400", Answer("쿠폰 보상"));
		Assert.Equal(jewels + 400, Player.record.Jewel);
		Do("click OKButton");
		// Text 66 answers a coupon already used, and text 67 below an unknown code; neither pays.
		Assert.NotNull(Answer(Game.GetTextManager().GetText(66)));
		Do("type CouponText nope");
		Do("click OKButton");
		Assert.NotNull(Answer(Game.GetTextManager().GetText(67)));
		Assert.Equal(jewels + 400, Player.record.Jewel);
	}

	[Fact]
	public void NewDayOnTheServerClockClearsTheConnectRewards()
	{
		StartTimeServer();
		Play();
		Do("wait 2");
		Player.record.ConnectEvents[0] = true;
		Player.record.DailyDatas[1] = 1000;
		// A day back on the server clock; the reset comes on one of the next server-time checks,
		// within the 61 s waited.
		Player.record.LastConnectTime = Game.GetNetworkManager().GetServerTime().AddDays(-1);
		Do("wait 61");
		Assert.NotNull(Answer("데이터가 초기화되었습니다"));
		Assert.False(Player.record.ConnectEvents[0]);
		// The reset cleared the 1000, and play since then has counted it only a little way back
		// up.
		Assert.True(Player.record.DailyDatas[1] < 100);
	}

	[Fact]
	public void DungeonSpendsAnEntryOnAKillPaysSkullsOpensTheNextAndRefills()
	{
		StartTimeServer();
		Play();
		Do("wait 2");
		Do("click DUNGEON/PanelButton");
		Assert.Contains("EnterText: 입장 가능 : 3", Do("screen"));
		Assert.Contains("DungeonExplain: 보스를 쓰러뜨리면", Do("screen"));
		// The second dungeon is closed until the first is cleared, so it sets no dungeon flag.
		Do("click DungeonButton 2");
		Assert.False(Game.GetRegenManager().GetDungeonFlag());
		Do("click DungeonButton");
		Assert.True(Game.GetRegenManager().GetDungeonFlag());
		Do("wait 30");
		// A kill pays 5 skulls, spends one of three entries and opens the next dungeon.
		Assert.Equal(5, Player.record.Skull);
		Assert.Equal(2, Player.record.DungeonECount);
		Assert.Equal(1, Player.record.DungeonAcquireCount);
		Assert.False(Game.GetRegenManager().GetDungeonFlag());

		// 15 minutes of server time later one entry comes back.
		Player.record.CheckTimes[(int)UI.CHECKTIME.DUNGEON_ENTER] = Game.GetNetworkManager().GetServerTime().AddSeconds(-1);
		Do("wait 1.5");
		Assert.Equal(3, Player.record.DungeonECount);

		// A boss too strong: the player's death ends the fight, with no skulls.
		Player.record.DungeonAcquireCount = 7;
		Do("click DUNGEON/PanelButton");
		Do("click DungeonButton 8");
		Assert.True(Game.GetRegenManager().GetDungeonFlag());
		// Until gives the fight up to 40 s to end.
		Until(() => !Game.GetRegenManager().GetDungeonFlag(), 40);
		Assert.False(Game.GetRegenManager().GetDungeonFlag());
		Assert.Equal(5, Player.record.Skull);
		// The fall restarts the stage (the first fade); its clear (the second) goes on a stage before the third.
		int stage = Player.record.CurrentStage;
		// Adding 100 times the HP of stage 200's enemy makes each kill of the stage's enemies
		// instant.
		Player.record.Attack.Add(Game.GetRegenManager().GetStageEnemyInfo(200).Hp * 100f);
		// A fade counts on the frame the cover reaches full alpha from below. 3600 frames, about
		// 60 s, cap the loop.
		for (int fades = 0, i = 0; fades < 3 && i < 3600; i++)
		{
			bool dark = Game.GetRegenManager().CamOff.color.a >= 1f;
			Engine.Frame();
			if (!dark && Game.GetRegenManager().CamOff.color.a >= 1f) fades++;
		}
		Assert.Equal(stage + 1, Player.record.CurrentStage);
	}

	[Fact]
	public void TreasureUpgradesForSkullsUpTo10AndItsEffectsReachTheirReaders()
	{
		Play();
		Player.AddSkull(7);
		Do("click DUNGEON/PanelButton");
		Do("click DungeonButtonObj/PanelButton 2");
		Assert.StartsWith("no button", Do("click TreasureButton"));	// its lock covers it until its dungeon is cleared
		Player.record.DungeonAcquireCount = 1;
		Do("click DungeonButtonObj/PanelButton 2");
		// The first level costs 5 of the 7 skulls, leaving 2.
		Do("click TreasureButton");
		Assert.Equal(1, Player.record.TreasureLevels[0]);
		Assert.Equal(2, Player.record.Skull);
		Assert.Contains("TreasureLevel: Lv 1", Do("screen"));
		Do("click TreasureButton");
		// With 2 skulls left the next level is refused.
		Assert.Equal(1, Player.record.TreasureLevels[0]);
		Player.record.TreasureLevels[0] = 10;
		Player.AddSkull(1000);
		Do("click TreasureButton");
		// Level 10 is the top, so even with 1000 skulls the click changes nothing.
		Assert.Equal(10, Player.record.TreasureLevels[0]);

		// Effects: goggles 100% + gloves 10% + gold clock 1% per 10 minutes played add to the critical multiplier.
		float crit = Player.GetCriticalSkillAdd();
		Player.record.TreasureLevels[(int)PLAYER.TREASURE.GLOVE] = 1;
		Assert.Equal(crit + 0.1f, Player.GetCriticalSkillAdd(), 3);
		float monk = Game.GetFriendManager().GetMonkAttackPer(false);
		Player.record.TreasureLevels[(int)PLAYER.TREASURE.RING] = 2;
		Assert.Equal(monk * 1.2f, Game.GetFriendManager().GetMonkAttackPer(false), 2);
		Player.record.AddRecordData(PLAYER.RECORD.PLAYTIME, 1200);
		Player.record.TreasureLevels[(int)PLAYER.TREASURE.RED_CLOCK] = 3;
		Player.record.TreasureLevels[(int)PLAYER.TREASURE.GOLD_CLOCK] = 1;
		// With 1200 played, red clock level 3 gives 6.
		Assert.Equal(6, Game.GetDungeonManger().GetClockData(PLAYER.TREASURE.RED_CLOCK));
		Player.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.QUEST_REWARD_UP] = 10;
		double reward = Game.GetQuestManager().GetQuestRewardGold(0).value;
		Player.record.TreasureLevels[(int)PLAYER.TREASURE.NECK] = 5;				// the necklace raises the quest reward growth
		Assert.True(Game.GetQuestManager().GetQuestRewardGold(0).value > reward);
		// 1200 of play time is 20 minutes (the stats panel shows 65 of it as 00:01:0x), and gold
		// clock level 1 adds 1% for each 10 minutes, so it adds 0.02.
		Assert.Equal(crit + 0.1f + 0.02f, Player.GetCriticalSkillAdd(), 3);
	}
}
