// The battle: the start, auto and button fire, bosses and stages, the warning, stage rewards, gold boxes,
// buffs, message boxes and the cafe button.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// Both shortcuts are read afresh on every use, so Enemy follows whichever enemy RegenManager
	/// has spawned at that moment and may be null between spawns.
	/// </summary>
	static RegenManager Regen => Game.GetRegenManager();
	static EnemyController Enemy => Regen.GetRegenEnemy();

	// The text of the screen line whose path ends with `path` (null when none shows).
	static string Line(string path) =>
		Do("screen").Split('\n').Where(l => l.Split(": ")[0].EndsWith(path)).Select(l => l.Substring(l.IndexOf(": ") + 2)).FirstOrDefault();

	/// <summary>
	/// Clicks OK for every box that shows within a 0.3 s wait, so boxes queued one after another
	/// all close; it returns at the first wait that sees none.
	/// </summary>
	static void CloseMsgBoxes()
	{
		while (Until(() => Scene.MsgBox.activeSelf, 0.3f)) Do("click MsgBox/OK");
	}

	// Plays stage 1 until its third enemy is out, then makes the coming boss that of `stage`.
	static void BossOf(int stage)
	{
		Play();
		CloseMsgBoxes();
		Assert.True(Until(() => Regen.GetInnerIndex() == 4, 30));
		Player.record.CurrentStage = stage;
		// Returns only once the boss at inner index 5 is active, so callers can read its HP text
		// and bar at once.
		Assert.True(Until(() => Regen.GetInnerIndex() == 5 && Enemy != null && Enemy.gameObject.activeSelf, 30));
	}

	/// <summary>
	/// The HP text is the first Text under the enemy's UIInfo, and the bar is the fill amount of
	/// the Image on its CoolTimeButton.
	/// </summary>
	static string HpText => Enemy.UIInfo.GetComponentInChildren<Text>().text;
	static float HpBar => Enemy.UIInfo.GetComponentInChildren<CoolTimeButton>().GetComponent<Image>().fillAmount;

	[Fact]
	public void NewRecordStartsAtStageOneWithElevenGoldAndTheFirstWeapon()
	{
		Play();
		Assert.Equal(UI.PANEL.QUEST, Scene.UIMgr.CurrentPanel);
		Assert.Equal("11", Line("UpperObj/GoldText"));
		Assert.Equal("50000", Line("UpperObj/PointText"));
		Assert.Equal("1000", Line("UpperObj/JewelText"));
		Assert.Equal(Player.record.Attack.ToString(), Line("UpperObj/AttackText"));
		Assert.Equal(1, Player.record.WeaponLevels[0]);
		Assert.True(Until(() => Line("UpperObj/StageText") != null, 5));
		Assert.Equal("스테이지 1 | (1/4)", Line("UpperObj/StageText"));
	}

	[Fact]
	public void ArcherFiresOnItsDelayKillsForGoldAndTheBossClearsTheStage()
	{
		Play();
		// With no critical hits every arrow takes exactly the attack of 20, so the HP steps are
		// fixed.
		Player.info.CriticalPer = 0;
		Assert.True(Until(() => Regen.GetInnerIndex() == 5 && Enemy != null && Enemy.gameObject.activeSelf, 30));
		Assert.Equal("101", Line("UpperObj/GoldText"));                // 11 + three kills of 30
		Assert.Equal("80", HpText);                                       // 16 x 5
		Assert.True(Until(() => HpText != "80", 10));
		Assert.Equal("60", HpText);                                       // attack 20
		// The bar is HP over full HP: 60 / 80 = 0.75, compared to three decimals.
		Assert.Equal(0.75f, HpBar, 3);
		Player.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, 30);
		Assert.True(Until(() => HpText != "60", 10));
		Assert.Equal("10", HpText);                                       // 20 x 2.5 critical
		bool faded = false;
		// The flag keeps whether CamOff's alpha reached 1 at any checked moment before the stage
		// turned to 2, since the fade need not still be full then.
		Assert.True(Until(() => { faded |= Regen.CamOff.color.a >= 1f; return Player.record.CurrentStage == 2; }, 20));
		Assert.True(faded);
	}

	[Fact]
	public void TenthAndHundredthBossesHaveMoreHpAndPayPointsAndJewels()
	{
		// Each tuple is the boss stage, its HP as a multiple of that stage's base enemy HP, and
		// the points and jewels its clear pays; stage 10 shows 10 times the base HP and pays 15
		// points and 1 jewel.
		foreach ((int stage, float times, int point, int jewel) in new[] { (10, 10f, 15, 1), (100, 20f, 90, 2) })
		{
			BossOf(stage);
			Assert.Equal((Regen.GetStageEnemyInfo(stage).Hp * times).ToString(), HpText);
			long p = Player.record.Point;
			int j = Player.record.Jewel;
			// An attack of 100 times the base HP is far above the largest boss HP here (20 times),
			// so the fight does not hold up the stage change.
			Player.record.Attack.Add(Regen.GetStageEnemyInfo(stage).Hp * 100f);
			Assert.True(Until(() => Player.record.CurrentStage == stage + 1, 20));
			Assert.Equal(p + point, Player.record.Point);
			Assert.Equal(j + jewel, Player.record.Jewel);
			Assert.Equal(stage, Player.record.GetRecordData(PLAYER.RECORD.MAX_STAGE));
		}
	}

	[Fact]
	public void FireButtonAddsShotsOnItsOwnCooldownWhileAnEnemyIsInRange()
	{
		BossOf(30);
		Player.info.CriticalPer = 0;
		Player.SetDelay(PLAYER.DELAY.FIRE, 100000);                      // no auto fire
		Do("click FireButton");                                          // out of range
		Do("wait 0.5");
		Assert.Equal("4.28 A", HpText);
		Assert.True(Until(() => Player.RangeCheck(), 20));
		Do("click FireButton");
		Do("click FireButton");                                          // within the 10-tick cooldown
		Do("wait 0.5");
		// Between the two readings one shot of attack 20 took off 0.02 A, so the second click,
		// inside the cooldown, added no shot.
		Assert.Equal("4.26 A", HpText);
		Do("click FireButton");
		Do("wait 0.5");
		Assert.Equal("4.24 A", HpText);
		Player.OnBuff(PLAYER.BUFF.ATTACK_BUFF, 30);
		Do("click FireButton");
		Do("wait 0.5");
		Assert.Equal("4.14 A", HpText);                                  // the attack buff: 20 x 5
	}

	[Fact]
	public void EnemyAtTheArcherWarnsForTenSecondsThenTheArcherFallsBackAStage()
	{
		BossOf(30);
		Assert.True(Until(() => Scene.DeadMsg.activeSelf, 30));
		Assert.Equal("몬스터가 10.0초후에 공격합니다.", Line("DeadMsg/DeadMsgText"));
		// After 9.5 of the 10 seconds the stage is unchanged and the countdown shows under one
		// second; one more second passes the limit and the archer falls to stage 29.
		Do("wait 9.5");
		Assert.Equal(30, Player.record.CurrentStage);
		Assert.StartsWith("몬스터가 0.", Line("DeadMsg/DeadMsgText"));
		Do("wait 1");
		Assert.Equal(29, Player.record.CurrentStage);
		Assert.True(Until(() => Line("UpperObj/StageText") == "스테이지 29 | (1/4)", 5));
		Assert.False(Scene.DeadMsg.activeSelf);
	}

	// An attack that kills any enemy of the first 200 stages with one arrow.
	static void Strong() => Player.record.Attack.Add(Regen.GetStageEnemyInfo(200).Hp * 100f);

	[Fact]
	public void FirstClearsOfListedStagesPayShowTipsGiveSpeedAndACompanionOnce()
	{
		Play();
		CloseMsgBoxes();
		Assert.True(Until(() => Enemy != null, 5));
		// From stage 4 the boss clear moves the record to stage 5, whose first clear is a listed
		// reward.
		Player.record.CurrentStage = 4;
		Strong();
		long p = Player.record.Point;
		int j = Player.record.Jewel;
		Assert.True(Until(() => Player.record.CurrentStage == 5 && Scene.MsgBox.activeSelf, 30));
		Assert.Equal("[Tip] | 퀘스트 레벨을 올리면 골드 수입이 늘어납니다. | 몬스터가 주는 골드도 퀘스트 보상에 따라 늘어납니다.", Line("MsgBoxText"));
		Do("click MsgBox/OK");
		Assert.True(Until(() => Scene.MsgBox.activeSelf, 1));
		Assert.Equal("[보상] | 5 스테이지 첫 클리어 보상 | 20 포인트 와 10 보석을 지급하였습니다. | 스피드 버프도 지급되었습니다.", Line("MsgBoxText"));
		Assert.Equal(p + 3 + 20, Player.record.Point);                   // stage 4 boss, stage 5 reward
		Assert.Equal(j + 10, Player.record.Jewel);
		Assert.Equal(2.2f, Time.timeScale);
		CloseMsgBoxes();

		// Clearing stage 99 moves the record to 100, whose first clear gives the butler companion
		// level 1 and stores 100 as RewardStage.
		Player.record.CurrentStage = 99;
		Assert.True(Until(() => Player.record.CurrentStage == 100, 30));
		CloseMsgBoxes();
		Assert.Equal(1, Player.record.FriendLevels[(int)PLAYER.FRIEND_TYPE.BUTLER]);
		Assert.Equal(100, Player.record.RewardStage);

		// Stages at or below the last paid one pay nothing and show no tip.
		p = Player.record.Point;
		Game.GetRewardManager().StageRewardCheck(100);
		Game.GetRewardManager().StageRewardCheck(5);
		Assert.False(Until(() => Scene.MsgBox.activeSelf, 0.5f));
		Assert.Equal(p, Player.record.Point);
	}

	[Fact]
	public void GoldBoxesPileUpToFiveAndTheButtonOpensTheOldest()
	{
		Play();
		// A fixed seed makes the box drops the same in every run.
		UnityEngine.Random.InitState(8);
		CloseMsgBoxes();
		Strong();
		int most = 0;
		// The condition never returns true, so all 150 s run while most keeps the largest list
		// size seen; it must reach five and go no further.
		Until(() => { most = Math.Max(most, Regen.RegenBoxList.Count); return false; }, 150);
		Assert.Equal(5, most);
		Assert.Equal("5", Line("GoldBoxButton/GoldBoxCountText"));
		GoldBox oldest = Regen.RegenBoxList[0];
		string gold = Player.record.Gold.ToString();
		int jewel = Player.record.Jewel;
		Do("click GoldBoxButton");
		Assert.Equal(4, Regen.RegenBoxList.Count);
		Assert.DoesNotContain(oldest, Regen.RegenBoxList);
		Assert.False(oldest.GetEnable());
		// An opened box pays jewels or gold, so one of the two must have changed.
		Assert.True(Player.record.Jewel > jewel || Player.record.Gold.ToString() != gold);
		// Opening disables the box at once (GetEnable is false), but its object is only checked as
		// hidden after a second.
		Do("wait 1");
		Assert.False(oldest.gameObject.activeSelf);
		while (Regen.RegenBoxList.Count > 0) Do("click GoldBoxButton");
		Assert.Null(Line("GoldBoxButton/GoldBoxCountText"));
	}

	[Fact]
	public void BuffsCountDownInTheTopBarAndSpeedRunsTheGameFasterUntilItEnds()
	{
		Play();
		CloseMsgBoxes();
		Player.OnBuff(PLAYER.BUFF.SPEED_BUFF, 25);
		Player.OnBuff(PLAYER.BUFF.ATTACK_BUFF, 600);
		Player.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, 900);
		Assert.Equal(2.2f, Time.timeScale);
		Do("wait 1");
		string[] buffs = Do("screen").Split('\n').Where(l => l.Contains("BuffText")).ToArray();
		Assert.Equal(3, buffs.Length);
		Assert.Equal("UpperObj/BuffImg/BuffText: 59", buffs[1]);
		Do("wait 2");
		Assert.Equal(1f, Time.timeScale);
		// Two buff lines remain once the speed buff has ended and the time scale is back to 1.
		Assert.Equal(2, Do("screen").Split('\n').Count(l => l.Contains("BuffText")));
	}

	[Fact]
	public void MessageBoxesQueueOneAtATimeOkClosesYesAndNoRunTheirCalls()
	{
		Play();
		Assert.True(Until(() => Scene.MsgBox.activeSelf, 1));
		Assert.StartsWith("[2.0v 리뉴얼 기념]", Line("MsgBoxText"));
		// The first notice is an OK box, so clicking Yes finds no such button and Do reports it.
		Assert.Equal("no button Yes", Do("click Yes"));
		Do("click MsgBox/OK");
		Assert.True(Until(() => Scene.MsgBox.activeSelf, 1));
		Assert.StartsWith("[수능 종료]", Line("MsgBoxText"));
		Do("click MsgBox/OK");
		Assert.False(Until(() => Scene.MsgBox.activeSelf, 1));

		int yes = 0, no = 0;
		// Two Yes/No boxes are queued; the first is answered No and the second Yes, and each call
		// runs once, giving (1, 1).
		Game.GetMsgBoxManager().InsertMsgBox("?", OBJ.MSGBOX_TYPE.YES_NO, () => yes++, () => no++);
		Game.GetMsgBoxManager().InsertMsgBox("?", OBJ.MSGBOX_TYPE.YES_NO, () => yes++, () => no++);
		Until(() => Scene.MsgBox.activeSelf, 1);
		Assert.Equal("no button MsgBox/OK", Do("click MsgBox/OK"));      // a Yes/No box has no OK
		Do("click No");
		Until(() => Scene.MsgBox.activeSelf, 1);
		Do("click Yes");
		Assert.Equal((1, 1), (yes, no));
	}

	[Fact]
	public void CafeButtonOpensItsPageAndPaysAHundredJewelsOncePerRecord()
	{
		Play();
		CloseMsgBoxes();
		// Console output is captured to catch the OpenURL log line, and restored in finally so a
		// failing click does not leave it redirected.
		var log = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(log);
		try { Do("click CafeButton"); }
		finally { Console.SetOut(stdout); }
		Assert.Contains("[log] OpenURL http", log.ToString());
		Assert.Equal(1100, Player.record.Jewel);
		Assert.True(Until(() => Scene.MsgBox.activeSelf, 1));
		Assert.Equal("[카페버튼 클릭보상] | 100보석가 지급되었습니다.", Line("MsgBoxText"));
		CloseMsgBoxes();
		Do("click CafeButton");
		Assert.Equal(1100, Player.record.Jewel);
		Play();
		Do("click CafeButton");
		Assert.Equal(1100, Player.record.Jewel);
	}
}
