// Saving and loading, the app's life and the helpers the code offers; server time from a time server
// on this machine: offline progress, the daily reset, timers that count server minutes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SimpleJSON;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds the scene itself. Tests that need server time call StartTimeServer before Play,
/// so SERVER_TIME_URL already names the local server when the game first asks. The other tests keep
/// the closed port and see server time off.
/// </summary>
public class LifeTests : GameTest
{
	/// <summary>
	/// Launch clears the statics bLoad, storeController and extensionProvider. A second start in
	/// the same test therefore acts as a new process and reads what the run before left in
	/// PlayerPrefs.
	/// </summary>
	static void Restart() => Play();

	/// <summary>
	/// Re-parsed on every read, so each use sees the latest save; the "{}" default stands for no
	/// save yet.
	/// </summary>
	static JSONNode Saved => JSON.Parse(PlayerPrefs.GetString(Save.SaveKey, "{}"));

	// The record's arrays, which the game keeps internal.
	static DateTime[] Times => Player.record.CheckTimes;
	/// <summary>
	/// First throws when no such line exists, so a test using this fails if the gold text is off
	/// screen.
	/// </summary>
	static string GoldText => Do("screen").Split('\n').First(l => l.StartsWith("UpperObj/GoldText"));

	static NetworkManager Net => Game.GetNetworkManager();

	// Every message box that shows in the next seconds, each closed with OK.
	static List<string> Messages()
	{
		var seen = new List<string>();
		// Eight polls of 0.3 s cover about 2.4 s of game time. A box that comes later stays open
		// for the caller.
		for (int i = 0; i < 8; i++)
		{
			Do("wait 0.3");
			// A poll without a box only skips ahead, so a gap between boxes does not end the loop.
			if (!Scene.MsgBox.activeSelf) continue;
			// The text is read before OK, since OK closes the box.
			seen.Add(Game.GetMsgBoxManager().MsgBoxText.text);
			Do("click OK");
		}
		return seen;
	}


	[Fact]
	public void SavesEvery30sOnPauseQuitAndJewelChangeAndASecondStartLoadsItWhole()
	{
		Launch();
		// All of these happen on the start screen, before StartButton, and the next assertion
		// shows none of them wrote a save.
		Do("pause"); Do("resume"); Do("wait 31"); Do("quit");
		Assert.Equal("", PlayerPrefs.GetString(Save.SaveKey, ""));		// nothing saved before the first load

		Restart();																	// the start reward of jewels saves
		// The stored 1000 jewels show that a save ran right after the start reward.
		Assert.Equal("1000", Saved["Jewel"].Value);
		Player.record.RewardStage = 1000;											// no stage reward (its speed buff) in these 30 s
		Do("wait 29.4");															// 29.5 s since the save cycle began
		var savedAt = new List<int>();
		// Each frame stamps a new BugReward f, and a frame counts when the store already holds
		// that f. From 29.5 s, frames 30 to 33 land near the 30 s mark, which leaves a few frames
		// of slack.
		for (int f = 1; f <= 60; f++)
		{
			Player.record.BugReward = f;
			Engine.Frame();
			if (Saved["BugReward"].AsInt == f) savedAt.Add(f);
		}
		Assert.Contains(savedAt, f => f >= 30 && f <= 33);							// the 30 s save
		Player.record.BugReward = 78;
		// Pause saves at once: 78 is in the store with no frame played in between.
		Do("pause");
		Assert.Equal("78", Saved["BugReward"].Value);
		Do("resume");

		var r = Player.record;
		r.CurrentStage = 7; r.Skull = 9; r.Language = (int)ETC.LANGUAGE.ENGLISH;
		// Index 1 of each listed array, and of SoundMute and CheckTimes, gets a value that is not
		// a default, so the reload comparison below has something to catch.
		foreach (int[] a in new[] { r.QuestLevels, r.WeaponLevels, r.GrowthLevels, r.SkillLevels, r.CostumeLevels, r.TreasureLevels, r.FriendLevels, r.PlayerBuffs, r.SoundValue, r.DailyDatas })
			a[1] = 3;
		Player.record.SoundMute[1] = true;
		Times[1] = new DateTime(2030, 5, 6, 7, 8, 9);
		r.BugReward = 79;
		r.BestAttack.Add(new GreateValue(ETC.GRATEVALUE_GRADE.B, 3));					// from before a revive
		// These two are compared by their text after the reload.
		string best = r.BestAttack.ToString(), total = r.RecordGold.ToString();
		Do("quit");
		// The raw stored string as quit left it, the reference for the load below.
		string before = PlayerPrefs.GetString(Save.SaveKey);
		Assert.Equal("79", Saved["BugReward"].Value);
		string top = GoldText;

		Restart();
		string ticking = @"""(PlayerBuffs|FriendDelays)"":\[[^\]]*\]";			// buffs and companions count down as it plays
		// The loaded record is serialized again and decoded as UTF-8. With the ticking arrays cut
		// from both strings, any field the load failed to restore shows up as a difference.
		string after = System.Text.Encoding.UTF8.GetString(Save.GetDataBinary(Player));
		Assert.Equal(Regex.Replace(before, ticking, ""), Regex.Replace(after, ticking, ""));
		// It was 3 and may have ticked down once during the restart.
		Assert.InRange(Player.record.PlayerBuffs[1], 2, 3);
		// The gold line shown before quitting must be on the new screen too.
		Assert.Contains(top, Do("screen"));
		Assert.Equal(ETC.LANGUAGE.ENGLISH, Game.GetLanguageManager().CurrentLaguage);
		Assert.Equal((best, total), (Player.record.BestAttack.ToString(), Player.record.RecordGold.ToString()));
		Do("wait 10");
		Assert.True(Player.record.CurrentStage >= 7);								// goes on where it stopped
	}

	[Fact]
	public void BackKeySavesAndAsksThenNoStaysAndYesSavesAndQuits()
	{
		Launch();
		Do("key Escape"); Do("wait 0.2"); Do("click No"); Do("wait 0.2");
		// No closes the box, with no second box left behind.
		Assert.False(Scene.MsgBox.activeSelf);										// one box on the start screen too

		Play();
		// Clears the boxes the start shows, so the Escape box is the one on screen.
		Messages();
		Player.record.BugReward = 5;
		Do("key Escape");
		// Escape saves before any answer: BugReward 5 is stored while the box is still open.
		Assert.Equal("5", Saved["BugReward"].Value);
		Do("wait 0.2");
		Assert.Contains(Game.GetTextManager().GetText(64), Do("screen"));
		Do("click No");
		// No leaves the game running.
		Assert.False(Engine.QuitRequested);
		Assert.False(Scene.MsgBox.activeSelf);

		for (int i = 0; i < 3; i++) { Engine.HoldKey(KeyCode.Escape); Engine.Frame(); }	// held: one box
		Do("wait 0.2");
		// One No leaves no box, which proves the held key opened only one.
		Do("click No");
		Do("wait 0.2");
		Assert.False(Scene.MsgBox.activeSelf);

		Do("key Escape"); Do("wait 0.2");
		// Changed after the box opened, so the 6 below proves Yes saves again just before
		// quitting.
		Player.record.BugReward = 6;
		Do("click Yes");
		Assert.True(Engine.QuitRequested);
		Assert.Equal("6", Saved["BugReward"].Value);
	}

	[Fact]
	public void ResumeStartsTheSessionAgainAndAsksServerTimeThreeSecondsLater()
	{
		StartTimeServer();
		Play();
		Messages();
		// Server time must be on before the pause, or the resume has nothing to ask again.
		Assert.True(Net.IsServerTimeOn());
		DateTime mark = Player.record.LastConnectTime.AddMinutes(-1);
		// Moving LastConnectTime a minute back gives a mark that only the next server-time answer
		// overwrites.
		Player.record.LastConnectTime = mark;
		Assert.Contains("session ended", Logged(() => Do("pause")));
		string shown = Do("screen");
		Do("wait 30");																// in the background nothing plays,
		Assert.Equal(shown, Do("screen"));
		Assert.Contains("session started", Logged(() => Do("resume")));
		Do("wait 2.5");
		// At 2.5 s after the resume the mark still holds, because no server time has been asked
		// yet.
		Assert.Equal(mark, Player.record.LastConnectTime);
		Do("wait 1");
		// The mark is 60 s before the last connect time, and at least 33.5 s then passed (30 s
		// paused plus 3.5 s). That puts the new time at no less than mark + 93.5 s, above 90.
		Assert.True(Player.record.LastConnectTime > mark.AddSeconds(90));			// but the server's time goes on
	}

	[Fact]
	public void HelpersDoWhatTheirCodeSays()
	{
		Assert.Equal("999", NumberToString.MakeBigValueString(999));
		// Three digits show the suffix form: 1500 gives 1.50K, 1234567 gives 1.23M, and a whole
		// 2000000 gives 2M with no decimals.
		Assert.Equal("1.50K", NumberToString.MakeBigValueString(1500L));
		Assert.Equal("1.23M", NumberToString.MakeBigValueString(1234567));
		Assert.Equal("2M", NumberToString.MakeBigValueString(2000000UL));

		Assert.Equal("1,2,3", StringParser.MakeIntsToSting(new[] { 1, 2, 3 }));
		int[] ints = new int[3];
		// The 4 parses. The unparsable x and the third slot, which the string lacks, both take the
		// default 9.
		StringParser.MakeStringToInts("4,x", ref ints, 9);
		Assert.Equal(new[] { 4, 9, 9 }, ints);

		// Gold and HP: a slot left at -1200 borrows two from the next; a product at the top grade stays there.
		var gv = new StoreGV();
		gv.Add(new GreateValue(ETC.GRATEVALUE_GRADE.B, 1));
		// 1 B is 1000 A. Taking 0.5 A leaves 999.5 A, and taking 0.7 A leaves 998.8 A.
		gv.Delete(new GreateValue(ETC.GRATEVALUE_GRADE.A, 0.5));
		gv.Delete(new GreateValue(ETC.GRATEVALUE_GRADE.A, 0.7));
		Assert.Equal("998.8 A", gv.ToString());
		// 500 AN times 3 is 1500 AN, which is past the 1000 that carries B down to A above, yet
		// the grade stays AN.
		gv.Add(new GreateValue(ETC.GRATEVALUE_GRADE.AN, 500) * 3f);
		Assert.Equal(ETC.GRATEVALUE_GRADE.AN, gv.CurrentGValue.grade);

		Assert.Equal(new[] { 5, 6 }, SerializeClass.DeserializeObject<int[]>(SerializeClass.SerializeObject(new[] { 5, 6 })));

		Assert.Equal(270f, Processing.GetAngle(new Vector3(1, 1, 0), new Vector3(1, 0, 5)), 3);
		Assert.Equal(45f, Processing.GetAngle(1f, 1f), 3);

		// 0 and 1000 are the two ends, which must come out false and true whatever the roll.
		Assert.False(Rand.RandCheck(0));
		Assert.True(Rand.RandCheck(1000));

		var n = new NonOverLapRand();
		n.Init(5);
		// Each round of five draws gives 0 to 4 once each. There is no repeat within a round, and
		// the second round shows the pool refills after it empties.
		for (int round = 0; round < 2; round++)
			Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Enumerable.Range(0, 5).Select(_ => n.GetValue()).OrderBy(v => v));

		var a = new RandomArray();
		a.Init(5, 3);
		// Init(5, 3) holds 5, 6 and 7 in some order; GetData(3), one past the end, gives 0.
		Assert.Equal(new[] { 5, 6, 7 }, a.Arrays.OrderBy(v => v));
		Assert.Equal(0, a.GetData(3));
	}

	[Fact]
	public void ControlsAnswerPointerEvents()
	{
		Launch();
		var ped = new PointerEventData();

		JoyStick joy = Build.Comp<JoyStick>("Pad", null);
		joy.bgImg = Build.Image("Bg", joy.transform);
		joy.bgImg.rectTransform.sizeDelta = new Vector2(200, 200);
		joy.JoyStickImg = Build.Image("Knob", joy.bgImg.transform);
		ped.position = new Vector2(50, 0);
		joy.OnPointerDown(ped);
		// The pad is 200 wide, so a press 50 to the right of its centre is 50 / 100 = 0.5.
		Assert.Equal(0.5f, joy.GetHorizontalValue(), 3);
		float angle = -1;
		Assert.True(joy.GetAngle(ref angle));
		Assert.Equal(0f, angle, 3);
		ped.position = new Vector2(0, 400);											// past the pad: length 1
		joy.OnDrag(ped);
		Assert.Equal(1f, joy.GetVerticalValue(), 3);
		// At length 1 the knob sits at 200 / 3, about 66.7, so its travel stops at a third of the
		// pad's size.
		Assert.Equal(200f / 3, joy.JoyStickImg.rectTransform.anchoredPosition.y, 3);
		Assert.True(joy.GetAngle(ref angle) && Math.Abs(angle - 90f) < 0.01f && joy.IsDrag());
		joy.OnPointerUp(ped);
		// Release ends the drag, and GetAngle then reports no direction.
		Assert.False(joy.IsDrag() || joy.GetAngle(ref angle));

		DragUI drag = Build.Comp<DragUI>("Drag", null, false);
		drag.gameObject.AddComponent<Image>();										// the drag area's background
		Image dragged = Build.Image("Img", drag.transform);
		drag.gameObject.SetActive(true);
		string got = "";
		drag.ClickFun = p => got += "click";
		drag.PointUpFun = p => got += "drop" + dragged.rectTransform.anchoredPosition.x;
		// Down and up at one point count as a click without calling PointUpFun.
		drag.OnPointerDown(ped); drag.OnPointerUp(ped);
		ped.position = new Vector2(30, 40);
		drag.OnPointerDown(ped); drag.OnDrag(ped); drag.OnPointerUp(ped);
		// PointUpFun reads x 30 while the image is still moved. Then the image returns to zero, as
		// the next assertion shows.
		Assert.Equal("clickdrop30", got);
		Assert.Equal(Vector2.zero, dragged.rectTransform.anchoredPosition);

		MsgBoxManager mb = Game.GetMsgBoxManager();
		PopUpUI pop = Build.Comp<PopUpUI>("Slot", null);
		pop.index = 3;
		pop.PointEnterFun = (p, i) => mb.ShowPopUp("item " + i, pop.GetComponent<RectTransform>());
		pop.PointExitFun = p => mb.ClosePopUp();
		// PointEnterFun gets the slot's index, so the pop-up reads item 3.
		pop.OnPointerEnter(ped);
		Assert.Contains("PopUpText: item 3", Do("screen"));
		pop.OnPointerExit(ped);
		Assert.False(Scene.PopUp.activeSelf);
		// Pointer up closes the pop-up just as exit does.
		pop.OnPointerEnter(ped); pop.OnPointerUp(ped);
		Assert.False(Scene.PopUp.activeSelf);

		UIScaleEffect scale = Build.Comp<UIScaleEffect>("Pulse", null, false);
		scale.ScaleSize = 1.5f; scale.Count = 5;
		scale.gameObject.SetActive(true);
		// On enable the object jumps to ScaleSize and then shrinks back to 1 within about half a
		// second.
		Assert.Equal(1.5f, scale.transform.localScale.x, 3);
		Do("wait 0.05");
		Assert.True(scale.transform.localScale.x < 1.5f);
		Do("wait 0.5");
		Assert.Equal(1f, scale.transform.localScale.x, 3);

		VanishObject vanish = Build.Comp<VanishObject>("Ghost", null, false);
		vanish.SR = vanish.gameObject.AddComponent<SpriteRenderer>();
		vanish.Runtime = 0.5f;
		vanish.gameObject.SetActive(true);
		vanish.Run();
		// Run starts at full alpha. Over Runtime 0.5 s the alpha falls to 0.05 or less, and
		// re-enabling restores full alpha.
		Assert.Equal(1f, vanish.SR.color.a, 3);
		Do("wait 0.3");
		float mid = vanish.SR.color.a;
		Do("wait 1");
		Assert.True(mid < 1f && vanish.SR.color.a < mid && vanish.SR.color.a <= 0.05f);
		vanish.gameObject.SetActive(false); vanish.gameObject.SetActive(true);
		Assert.Equal(1f, vanish.SR.color.a, 3);
	}

	[Fact]
	public void ServicesNoScreenUsesAnswerTheirCallers()
	{
		StartTimeServer();
		Play();
		Messages();
		MsgBoxManager mb = Game.GetMsgBoxManager();
		bool ok = false;
		// The box shows the text, tints MsgImg with the colour given, and runs the callback when
		// OK is pressed.
		mb.InsertOkFunMsgBox("read me", Color.red, () => ok = true);
		Do("wait 0.2");
		Assert.Contains("MsgBoxText: read me", Do("screen"));
		Assert.Equal(Color.red, mb.MsgImg.color);
		Do("click OK");
		Assert.True(ok);

		// These services write only to the log, so the log is where each caller's answer is
		// checked.
		Assert.Contains("Achievement", Logged(() => Game.GetMygps().ShowAchievementUI()));
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID_1", Logged(() => Game.GetMygps().SpecialShowLeaderBoard(0)));
		// Index 9 logs nothing at all.
		Assert.Equal("", Logged(() => Game.GetMygps().SpecialShowLeaderBoard(9)));
		Assert.Contains("Not supported on this platform", Logged(() => Game.GetComponentInChildren<PurchaserManager>().RestorePurchases()));
		int jewel = Player.record.Jewel;
		Assert.Contains("offer-wall opened", Logged(() => Game.GetIgaWorks().ShowDialogOfferWall()));
		Do("wait 0.5");
		// Opening the offer wall pays no jewels within half a second.
		Assert.Equal(jewel, Player.record.Jewel);

		// Booster: a fresh run from stage 1 jumps ahead, up to the best stage minus 1500.
		Player.record.RecordDatas[(int)PLAYER.RECORD.MAX_STAGE] = 1700;
		Player.record.CurrentStage = 1;
		Player.BoosterStageClear(300);
		// The best stage 1700 minus 1500 is 200, below the 300 passed in, so the run lands on 200.
		Assert.Equal(200, Player.record.CurrentStage);
		Assert.Contains("[부스터 전진]", string.Join("\n", Messages()));
		Player.BoosterStageClear(300);
		Assert.Equal(200, Player.record.CurrentStage);								// only from stage 1
	}

	// ---- server time ----

	[Fact]
	public void RecordSavedHoursEarlierAdvancesStagesOffline()
	{
		StartTimeServer();
		Play();
		Messages();
		Assert.True(Net.IsServerTimeOn());
		Player.record.WeaponAcquireCount = 6; Player.record.WeaponLevels[6] = 5;	// a bow that one-shots the first stages
		// English makes the offline message below match its English form.
		Player.record.Language = (int)ETC.LANGUAGE.ENGLISH;
		int stage = Player.record.CurrentStage;
		// Two hours back on the server clock; quit stores it for the next start to measure.
		Player.record.LastConnectTime = Net.GetServerTime().AddHours(-2);
		Do("quit");

		Restart();
		string all = string.Join("\n", Messages());
		Assert.Contains($"[Automatic hunting]\nStage {stage} -> {Player.record.CurrentStage}", all);
		// Two offline hours with the strong bow must clear more than ten stages.
		Assert.True(Player.record.CurrentStage > stage + 10);
	}

	[Fact]
	public void RecordLastConnectedOnAnotherDayIsResetForTheNewDay()
	{
		StartTimeServer();
		Play();
		Messages();
		Player.record.DailyDatas[0] = 5;											// free ads watched that day
		// One day back on the server clock gives a different date at the next start.
		Player.record.LastConnectTime = Net.GetServerTime().AddDays(-1);
		Player.record.Language = (int)ETC.LANGUAGE.ENGLISH;
		Do("quit");

		Restart();
		var shown = Messages();
		DateTime now = Net.GetServerTime();
		// The message carries the server's month and day, not the local clock's.
		Assert.Contains($"[Daily data reset]\n{now.Month}/{now.Day} Data has been initialized.", shown);
		Assert.Equal(0, Player.record.DailyDatas[0]);
		Assert.Equal(now.Day, Player.record.CurrentDay);
	}

	[Fact]
	public void QuestTimersAdCooldownsAndDungeonRefillsCountServerMinutes()
	{
		StartTimeServer();
		Play();
		Messages();
		Do("click STORE/PanelButton");
		Do("click StoreButton 2");													// free gold ad: every 4 minutes
		Do("wait 0.5");
		// The cooldown counts down from 04:00, so half a second after the click it shows 03:59.
		Assert.Contains("PointText: 03:59", Do("screen"));
		Do("wait 10");
		Assert.Contains("PointText: 03:49", Do("screen"));
		// Moving the stored time four minutes back ends the cooldown at the next check, which
		// comes within 1.1 s.
		Times[(int)UI.CHECKTIME.ADS_GOLD] = Times[(int)UI.CHECKTIME.ADS_GOLD].AddMinutes(-4);
		Do("wait 1.1");																// four minutes later
		Assert.DoesNotMatch(@"PointText: \d\d:\d\d", Do("screen"));

		Do("click QUEST/PanelButton");
		Do("click QuestButton");
		DateTime due = Player.record.QuestDateTimes[0];
		// A due time in the server's year shows it was set from server time and not left at the
		// default DateTime.
		Assert.Equal(Net.GetServerTime().Year, due.Year);
		Do("wait 4.5");																// paid and set again 3 s on
		Assert.InRange((Player.record.QuestDateTimes[0] - due).TotalSeconds, 3, 4.1);

		Do("click DUNGEON/PanelButton");
		Do("click DungeonButton");
		Do("wait 60");
		Messages();
		// After a minute in the dungeon the quest's due time is still within 3 s ahead of server
		// time, so the timer kept cycling.
		Assert.InRange((Player.record.QuestDateTimes[0] - Net.GetServerTime()).TotalSeconds, 0, 3);	// server time runs with the game's
		Do("click DUNGEON/PanelButton");
		// One of the three entries was spent on the run.
		Assert.Contains("EnterText: 입장 가능 : 2", Do("screen"));
		// Sixteen minutes back covers one 15-minute refill, taking the entries from 2 to 3.
		Times[(int)UI.CHECKTIME.DUNGEON_ENTER] = Times[(int)UI.CHECKTIME.DUNGEON_ENTER].AddMinutes(-16);
		Do("wait 1.1");																// a quarter of an hour later
		Assert.Contains("EnterText: 입장 가능 : 3", Do("screen"));
	}

	[Fact]
	public void WithoutTheTimeServerTheGameRunsAndTimersStayShut()
	{
		Play();
		Messages();
		Do("wait 30");
		// Without the time server the fight still clears stages, but server time stays off.
		Assert.False(Net.IsServerTimeOn());
		Assert.True(Player.record.CurrentStage > 1);
		Do("click STORE/PanelButton");
		Assert.DoesNotContain("rewarded video", Logged(() => Assert.StartsWith("clicked", Do("click StoreButton 2"))));	// the free gold ad waits on server time
	}
}
