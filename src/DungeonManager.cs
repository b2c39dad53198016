/*
 * Holds the dungeon boss table and the treasure table parsed from the DUNGEON JSON, and handles
 * treasure upgrades and dungeon entry counting against the player's record. Parser reads the BOSS
 * list and then calls TreasureParser for the ITEM list, keying both by each row's INDEX field.
 * Treasure effects grow linearly with level, and the clock treasures also scale with recorded play
 * time. Entry tickets are kept in DungeonECount up to EnterMax, which MakeDungeonEnterCountMax
 * must set first; ClearDungeon spends one and CheckDungeonEnter refills them from server time in
 * DUNGEON_MIN_TIME steps.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using ETC;
using PLAYER;

public class DungeonInfo
{
	public string name;
	public string name_en;
	public string script;
	public string script_en;
	/// <summary>
	/// Created in the constructor so Parser can call SetData on it directly.
	/// </summary>
	public GreateValue Hp;
	public int point;

	public DungeonInfo()
	{
		Hp = new GreateValue();
	}

	/// <summary>
	/// Languages other than Korean and English fall back to the Korean name.
	/// </summary>
	public string GetName()
	{
		LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
		switch(lang)
		{
		case LANGUAGE.KOREAN: return name;
		case LANGUAGE.ENGLISH: return name_en;
		}

		return name;
	}
}
									
public class TreasureInfo
{
	public string name;
	public string name_en;
	public string script;
	public string script_en;
	public int level_max;
	public int value;
	public int level_value;
	/// <summary>
	/// Upgrade prices: points[n] is the cost of going from level n to n+1, filled from POINT1
	/// through POINT10.
	/// </summary>
	public List<int> points = new List<int>();
	/// <summary>
	/// Stored dungeon number required; GetStrTreasureNeed displays it plus one.
	/// </summary>
	public int need_boss;
	
	public TreasureInfo()
	{

	}

	public string GetName()
	{
		LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
		switch(lang)
		{
		case LANGUAGE.KOREAN: return name;
		case LANGUAGE.ENGLISH: return name_en;
		}
		
		return name;
	}
	
	public string GetScript()
	{
		LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
		switch(lang)
		{
		case LANGUAGE.KOREAN: return script;
		case LANGUAGE.ENGLISH: return script_en;
		}
		
		return script;
	}
}
																				
public class DungeonManager : MonoBehaviour
{
	/// <summary>
	/// Level cap for every treasure and the number of POINTn columns read per row.
	/// </summary>
	public static int TREASURE_MAXLEVEL = 10;
	public static int DUNGEON_MIN_TIME = 15;
	/// <summary>
	/// Zero until MakeDungeonEnterCountMax runs, so the refill cap and the full check in
	/// ClearDungeon depend on that call happening first.
	/// </summary>
	public int EnterMax;

	public Dictionary<int, DungeonInfo> DungeonInfo = new Dictionary<int, DungeonInfo>();
	public Dictionary<int, TreasureInfo> TreasureInfo = new Dictionary<int, TreasureInfo>();

	public DungeonManager()
	{

	}
	
	public void Parser()
	{
		JSONArray jlist = Static.GetInstance.GetJsonManager().GetJsonObj(JSON_TYPE.DUNGEON).GetSubName("BOSS");

		for(int i = 0; i < jlist.Count; i++)
		{
			DungeonInfo info = new DungeonInfo();
			int index = jlist[i]["INDEX"].AsInt;
			info.name = jlist[i]["NAME"].Value;
			info.name_en = jlist[i]["NAME_EN"].Value;
			info.script = jlist[i]["SCRIPT"].Value;
			info.script_en = jlist[i]["SCRIPT_EN"].Value;
			
			float hp = jlist[i]["HP"].AsFloat;
			info.Hp.SetData((GRATEVALUE_GRADE)jlist[i]["HP_GRADE"].AsInt, hp);
			
			info.point = jlist[i]["POINT"].AsInt;

			// The key comes from the row's INDEX field, so row order doesn't matter, but a
			// repeated INDEX makes Add throw.
			DungeonInfo.Add(index, info);
		}

		TreasureParser();
	}

	public string GetDungeonName(int index)
	{
		if(DungeonInfo.ContainsKey(index) == true)
		{
			return DungeonInfo[index].GetName();
		}

		return string.Empty;
	}

	public string GetDungeonScript(int index)
	{
		if(DungeonInfo.ContainsKey(index) == true)
		{
			// English, else Korean, as GetName.
			return Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.ENGLISH) ? DungeonInfo[index].script_en : DungeonInfo[index].script;
		}

		return string.Empty;
	}
	
	public int GetDungeonPoint(int index)
	{
		if(DungeonInfo.ContainsKey(index) == true)
		{
			return DungeonInfo[index].point;
		}
		
		return 0;
	}
	
	public string GetStrDungeonPoint(int index)
	{
		if(DungeonInfo.ContainsKey(index) == true)
		{
			return DungeonInfo[index].point.ToString();
		}

		return string.Empty;
	}

	public DungeonInfo GetDungeonInfo(int index)
	{
		if(DungeonInfo.ContainsKey(index) == true)
		{
			return DungeonInfo[index];
		}
		
		return null;
	}


	void TreasureParser()
	{
		JSONArray jlist = Static.GetInstance.GetJsonManager().GetJsonObj(JSON_TYPE.DUNGEON).GetSubName("ITEM");

		for(int i = 0; i < jlist.Count; i++)
		{
			TreasureInfo info = new TreasureInfo();

			int index = jlist[i]["INDEX"].AsInt;
			info.name = jlist[i]["NAME"].Value;
			info.name_en = jlist[i]["NAME_EN"].Value;
			info.script = jlist[i]["SCRIPT"].Value;
			info.script_en = jlist[i]["SCRIPT_EN"].Value;
			info.level_max = jlist[i]["LEVEL_MAX"].AsInt;
			info.value = jlist[i]["VALUE"].AsInt;
			info.level_value = jlist[i]["LEVEL_VALUE"].AsInt;
			info.need_boss = jlist[i]["NEED_BOSS"].AsInt;
			
			// p runs 1 to 10, so POINT1 lands at points[0].
			for(int p = 1; p <= TREASURE_MAXLEVEL; p++)
			{
				info.points.Add(jlist[i][string.Format("POINT{0}", p)].AsInt);
			}

			TreasureInfo.Add(index,info);
		}
	}

	public string GetTreasureName(int index)
	{
		if(TreasureInfo.ContainsKey(index) == true)
		{
			return TreasureInfo[index].GetName();
		}

		return string.Empty;
	}

	public string GetTreasureScript(int index)
	{
		if(TreasureInfo.ContainsKey(index) == true)
		{
			return TreasureInfo[index].GetScript();
		}

		return string.Empty;
	}

	public int GetTreasureValue(TREASURE index)
	{
		int tIndex = (int)index;
		int level = Static.GetInstance.PlayerC.record.TreasureLevels[tIndex];
		return GetTreasureValue(tIndex,level);
	}

	/// <summary>
	/// Level 0 or below gives 0; otherwise value + level_value*(level-1). Example: value 5,
	/// level_value 2, level 4 gives 5 + 2*3 = 11; level 1 reduces to value.
	/// </summary>
	public int GetTreasureValue(int index, int level)
	{
		if(TreasureInfo.ContainsKey(index) == true)
		{
			if(level <= 0)
			{
				return 0;
			}
			else if(level == 1)
			{
				return TreasureInfo[index].value;
			}
			else
			{
				return TreasureInfo[index].value + (TreasureInfo[index].level_value*(level-1));
			}
		}

		return 0;
	}

	public string GetStrTreasureValue(int index, int level)
	{
		int value = GetTreasureValue(index, level);

		if(value > 0)
		{
			// Percentage treasures and the seconds-based SHOES format the level value; the clock
			// treasures instead show GetClockData, which uses the player's own level and play time
			// rather than the level passed in. Other treasures return an empty string.
			switch((TREASURE)index)
			{
			case TREASURE.GOGGLE:
			case TREASURE.RING:
			case TREASURE.NECK:
			case TREASURE.GLOVE:
			case TREASURE.SKULL:
				return string.Format("{0}% {1}",value, Static.GetInstance.GetTextManager().GetText(29));
			case TREASURE.SHOES:
				return string.Format("{0}초 {1}",value, Static.GetInstance.GetTextManager().GetText(51));
			case TREASURE.RED_CLOCK:
			case TREASURE.GOLD_CLOCK:
				return string.Format("{0}% {1}", GetClockData((TREASURE)index), Static.GetInstance.GetTextManager().GetText(29));

			}
		}

		return string.Empty;
	}

	public int GetTreasureNeed(int index)
	{
		if(TreasureInfo.ContainsKey(index) == true)
		{
			return TreasureInfo[index].need_boss;
		}

		return 0;
	}

	public string GetStrTreasureNeed(int index)
	{
		int need = GetTreasureNeed(index);

		// A need of zero means no requirement and shows nothing; otherwise the shown dungeon
		// number is need+1, e.g. need_boss 2 shows dungeon 3.
		if(need <= 0)
		{
			return string.Empty;
		}

		if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN) == true)
		{
			return string.Format("지하던전{0}\n클리어 필요",need+1);
		}
		else
		{
			return string.Format("Dungeon {0} Clear Required",need+1);
		}

	}

	public int GetTreasurePoint(int index, int level_index)
	{
		if(TreasureInfo.ContainsKey(index) == true)
		{
			// A level_index at or past the points count (10 after parsing) returns 0 instead of
			// throwing.
			if(level_index >= TreasureInfo[index].points.Count)
			{
				return 0;
			}

			return TreasureInfo[index].points[level_index];
		}

		return 0;
	}

	public string GetStrTreasurePoint(int index, int level_index)
	{
		// At level 10 there is no next price, so the label reads MAX.
		if(level_index >= TREASURE_MAXLEVEL)
		{
			return "MAX";
		}
		return GetTreasurePoint(index, level_index).ToString();
	}

	public bool UpgreadeTreasure(int index)
	{
		if(index >= (int)TREASURE.MAX)
		{
			return false;
		}

		int level = Static.GetInstance.PlayerC.record.TreasureLevels[index];
		// Two caps apply: the global TREASURE_MAXLEVEL and the row's own level_max; e.g. level_max
		// 5 stops upgrades at level 5.
		if(level >= TREASURE_MAXLEVEL || (TreasureInfo.ContainsKey(index) && level >= TreasureInfo[index].level_max))
		{
			return false;
		}

		// The current level is the price index, so going from level 0 to 1 costs POINT1.
		int sPoint = GetTreasurePoint(index,level);
		// Level and stats change only if DelSkull returns true.
		if(Static.GetInstance.PlayerC.DelSkull(sPoint) == true)
		{
			Static.GetInstance.PlayerC.record.TreasureLevels[index] += 1;
			Static.GetInstance.PlayerC.MakeStat();
			return true;
		}

		return false;
	}

	public void CheckDungeonEnter()
	{
		if(Static.GetInstance.PlayerC.record.DungeonECount < GetDungeonEnterCountMax())
		{
			// CheckTimes holds the time of the next refill, set to server time plus
			// DUNGEON_MIN_TIME whenever a refill timer starts.
			DateTime stime = Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.DUNGEON_ENTER];

			if(Static.GetInstance.PlayerC.record.IsTimeCheck(stime) ==  true)
			{
				TimeSpan span = Static.GetInstance.GetNetworkManager().GetServerTime() - Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.DUNGEON_ENTER];

				int maxCount = GetDungeonEnterCountMax() - Static.GetInstance.PlayerC.record.DungeonECount;
				// One ticket for reaching the stored time plus one per full DUNGEON_MIN_TIME past
				// it, capped so the count never exceeds EnterMax. Example: 40 minutes past gives
				// 40/15 = 2, plus 1, so 3 tickets.
				int tot = (int)(span.TotalMinutes / DUNGEON_MIN_TIME) + 1;
				if(tot > maxCount)
				{
					tot = maxCount;
				}
				Static.GetInstance.PlayerC.record.DungeonECount += tot;

				// The next refill is measured from now, so minutes left over beyond the last full
				// step are dropped; when the count is full, no new time is set.
				if(Static.GetInstance.PlayerC.record.DungeonECount < GetDungeonEnterCountMax())
				{
					Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.DUNGEON_ENTER] = Static.GetInstance.GetNetworkManager().GetServerTime().AddMinutes(DUNGEON_MIN_TIME);
				}
				
				Static.GetInstance.GetUIManager().GetDungeonUI().ShowInnerPanelSet();
			}
		}
	}

	public bool IsEnterDungeon(int index)
	{
		if(Static.GetInstance.PlayerC.record.DungeonECount <= 0)
		{
			return false;
		}

		return true;
	}

	public bool ClearDungeon(int index)
	{
		// While the count is full no refill timer runs, so spending the first ticket starts one.
		if(Static.GetInstance.PlayerC.record.DungeonECount == EnterMax)
		{
			Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.DUNGEON_ENTER] = Static.GetInstance.GetNetworkManager().GetServerTime().AddMinutes(DUNGEON_MIN_TIME);
		}

		Static.GetInstance.PlayerC.record.DungeonECount -= 1;
		Static.GetInstance.GetUIManager().DungeonNewImgCheck();

		// DungeonAcquireCount holds the highest cleared index plus one; clearing a lower dungeon
		// leaves it unchanged.
		if(Static.GetInstance.PlayerC.record.DungeonAcquireCount <= index)
		{
			Static.GetInstance.PlayerC.record.DungeonAcquireCount = index+1;
		}

		return true;
	}

	public void MakeDungeonEnterCountMax()
	{
		// Base of 3 plus the record's DEMaxCount, e.g. 2 extra gives 5.
		EnterMax = 3 + Static.GetInstance.PlayerC.record.DEMaxCount;
	}

	public int GetDungeonEnterCountMax()
	{
		return EnterMax;
	}

	public double GetClockData(TREASURE TType)
	{
		// Integer division drops the remainder, so PLAYTIME 1250 gives 2; with a treasure value of
		// 3 the result is 6.
		int timeSummary = (Static.GetInstance.PlayerC.record.GetRecordData(RECORD.PLAYTIME) / 600);
		return GetTreasureValue(TType) * timeSummary;
	}

	public double GetTreasureCriticalAddValue()
	{
		double goldClock = GetClockData(TREASURE.GOLD_CLOCK);
		// The sum is scaled to a fraction, e.g. 5 + 10 + 6 = 21 becomes about 0.21; the float
		// literal is widened to double, so the result may carry float rounding.
		return (GetTreasureValue(TREASURE.GOGGLE) + GetTreasureValue(TREASURE.GLOVE) + goldClock) * 0.01f;
	}
}
