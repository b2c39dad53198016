/*
 * Serialises a player's record to a JSON string stored in PlayerPrefs, or to UTF-8 bytes, and
 * reads it back. SaveJSonLogic supplies per-type helpers: arrays are written element by element as
 * strings and read back in place into existing fixed-length arrays, and dates are parsed with
 * failures ignored. Save holds the shared state: bLoad, which stays false until LoadInfo has run,
 * and the static LoadRoot parse tree that LoadPlayerInfo reads from. Saving before the first load
 * does nothing, so stored data is not overwritten by a record that was never loaded.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class SaveJSonLogic {

	/// <summary>
	/// Appends each element as its string form, so the saved JSON holds an array of strings under
	/// key; bools become "True" or "False" through bool.ToString.
	/// </summary>
	public static void ArrayInsert(ref JSONClass SaveData, string key, bool[] iArray)
	{	
		for (int i = 0; i < iArray.Length; i++) {

			SaveData[key].Add(iArray[i].ToString());
		}
	}
	public static void ArrayInsert(ref JSONClass SaveData, string key, int[] iArray)
	{	
		for (int i = 0; i < iArray.Length; i++) {
			SaveData[key].Add(iArray[i].ToString());
		}
	}
	
	public static void ArrayInsert(ref JSONClass SaveData, string key, long[] iArray)
	{	
		for (int i = 0; i < iArray.Length; i++) {
			SaveData[key].Add(iArray[i].ToString());
		}	
	}

	/// <summary>
	/// Dates are written with DateTime.ToString and parsed back with Convert.ToDateTime, both of
	/// which use the current culture.
	/// </summary>
	public static void ArrayInsert(ref JSONClass SaveData, string key, DateTime[] DArray)
	{	
		for (int i = 0; i < DArray.Length; i++) {
			SaveData[key].Add(DArray[i].ToString());
		}
	}

	/// <summary>
	/// Copies only min(stored count, array length) entries: for a 5-element array and 7 stored
	/// entries, entries 5 and 6 are skipped; with 3 stored entries, elements 3 and 4 keep their
	/// previous values. The array's length is never changed.
	/// </summary>
	public static void LoadArray(ref JSONNode LoadRoot, string key, ref bool[] iArray)
	{
		for (int i = 0; i < LoadRoot[key].Count; i++)
		{
			if (i < iArray.Length)
			{
				iArray[i] = LoadRoot[key][i].AsBool;
			}
		}	
	}
	public static void LoadArray(ref JSONNode LoadRoot, string key, ref int[] iArray)
	{
		for (int i = 0; i < LoadRoot[key].Count; i++)
		{
			if (i < iArray.Length)
			{
				iArray[i] = LoadRoot[key][i].AsInt;
			}
		}	
	}

	public static void LoadArray(ref JSONNode LoadRoot, string key, ref long[] iArray)
	{
		for (int i = 0; i < LoadRoot[key].Count; i++)
		{
			if (i < iArray.Length)
			{
				// long.Parse receives the node through its string conversion; an entry that is not
				// a valid integer makes it throw, and nothing here catches that.
				iArray[i] = long.Parse(LoadRoot[key][i]);
			}
		}	
	}
	public static void LoadArray(ref JSONNode LoadRoot, string key, ref DateTime[] DArray)
	{
		for (int i = 0; i < LoadRoot[key].Count; i++)
		{
			if (i < DArray.Length)
			{
				// An entry that fails to parse leaves that element at its previous value, and the
				// loop continues with the next one.
				try{
					DArray[i] = Convert.ToDateTime(LoadRoot[key][i].Value);
				}catch(Exception Ex)
				{

				}
			}
		}		
	}

	public static void LoadDateTime(ref JSONNode LoadRoot, string key, ref DateTime Time)
	{
		// On a value that cannot be converted, Time keeps whatever the caller passed in.
		try{
			Time = Convert.ToDateTime(LoadRoot[key].Value);
		}catch(Exception Ex){

		}
	}
}


//=========================================== Save
public class Save : object {
	/// <summary>
	/// PlayerPrefs key under which SaveInfo writes and LoadInfo reads the JSON string.
	/// </summary>
	public static string SaveKey = "Archer3_NoneTouch";
	/// <summary>
	/// Set by LoadInfo; SaveInfo and GetDataBinary check it, so nothing is exported before a load
	/// has filled the record.
	/// </summary>
	static bool bLoad = false;

	public static bool bInit = false;

	/// <summary>
	/// Parse tree from the most recent load; LoadPlayerInfo reads from this field, so it must be
	/// assigned before that call.
	/// </summary>
	static JSONNode LoadRoot;

	public static bool IsLoad()
	{
		return bLoad;
	}

	public static void SaveInfo(PlayerController player)
	{
		if (!bLoad)
			return;
		// A new object on each save, so the stored string holds only the keys SavePlayerInfo
		// writes.
		JSONClass SaveData = new JSONClass();
		SavePlayerInfo(ref SaveData, player);
		PlayerPrefs.SetString(SaveKey, SaveData.ToString());
	}
	
	
	/// <summary>
	/// Writes scalar fields as strings and arrays through ArrayInsert. LoadPlayerInfo reads each
	/// key back under the same name, so renaming a key means changing it in both methods.
	/// </summary>
	static void SavePlayerInfo(ref JSONClass SaveData, PlayerController p)
	{
		var record = p.record;

		SaveData["BugReward"] = record.BugReward.ToString();
		SaveData["RewardVersion"] = record.RewardVersion.ToString();
		SaveData["bPayment"] = record.bPayment.ToString();
		SaveData["Point"] = record.Point.ToString();
		SaveData["Skull"] = record.Skull.ToString();
		SaveData["Jewel"] = record.Jewel.ToString();
		SaveData["CurrentStage"] = record.CurrentStage.ToString();
		SaveData["WeaponAcquireCount"] = record.WeaponAcquireCount.ToString();
		SaveData["WeaponEquipIndex"] = record.WeaponEquipIndex.ToString();
		SaveData["QuestAcquireCount"] = record.QuestAcquireCount.ToString();
		SaveData["RewardStage"] = record.RewardStage.ToString();
		SaveData["SkillPoint"] = record.SkillPoint.ToString();
		SaveData["LastConnectTime"] = record.LastConnectTime.ToString();
		SaveData["ReviveTime"] = record.ReviveTime.ToString();
		SaveData["CostumeIndex"] = record.CostumeIndex.ToString();
		SaveData["CurrentDay"] = record.CurrentDay.ToString();
		SaveData["bNaver"] = record.bNaver.ToString();

		SaveData["DungeonECount"] = record.DungeonECount.ToString();
		SaveData["DEMaxCount"] = record.DEMaxCount.ToString();
		SaveData["DungeonAcquireCount"] = record.DungeonAcquireCount.ToString();

		SaveData["Language"] = record.Language.ToString();
		SaveData["RecordPoint"] = record.RecordPoint.ToString();

		SaveData["UniqueKey"] = record.UniqueKey.ToString();
		SaveData["IGARewardKey"] = record.IGARewardKey.ToString();


		// Large amounts are stored as their StoreGV digit groups, not as the display value; the
		// display value is rebuilt from these groups after loading.
		SaveJSonLogic.ArrayInsert(ref SaveData, "Gold", record.Gold.GValues);
		SaveJSonLogic.ArrayInsert(ref SaveData, "Attack", record.Attack.GValues);
		SaveJSonLogic.ArrayInsert(ref SaveData, "RecordGold", record.RecordGold.GValues);
		SaveJSonLogic.ArrayInsert(ref SaveData, "BestAttack", record.BestAttack.GValues);
		
		SaveJSonLogic.ArrayInsert(ref SaveData, "QuestLevel", record.QuestLevels);
		SaveJSonLogic.ArrayInsert(ref SaveData, "QuestDateTime", record.QuestDateTimes);
		SaveJSonLogic.ArrayInsert(ref SaveData, "QuestSetSecTime", record.QuestSetSecTime);

		SaveJSonLogic.ArrayInsert(ref SaveData, "WeaponLevels", record.WeaponLevels);

		SaveJSonLogic.ArrayInsert(ref SaveData, "FriendLevel", record.FriendLevels);

		SaveJSonLogic.ArrayInsert(ref SaveData, "GrowthLevels", record.GrowthLevels);

		SaveJSonLogic.ArrayInsert(ref SaveData, "PlayerBuffs", record.PlayerBuffs);

		SaveJSonLogic.ArrayInsert(ref SaveData, "FriendDelays", record.FriendDelays);
		SaveJSonLogic.ArrayInsert(ref SaveData, "FriendRunCheck", record.FriendRunCheck);

		SaveJSonLogic.ArrayInsert(ref SaveData, "SkillLevels", record.SkillLevels);
		SaveJSonLogic.ArrayInsert(ref SaveData, "CostumeLevels", record.CostumeLevels);
		SaveJSonLogic.ArrayInsert(ref SaveData, "TreasureLevels", record.TreasureLevels);
		
		SaveJSonLogic.ArrayInsert(ref SaveData, "RecordDatas", record.RecordDatas);
		SaveJSonLogic.ArrayInsert(ref SaveData, "CheckTimes", record.CheckTimes);	
		

		SaveJSonLogic.ArrayInsert(ref SaveData, "SoundValue", record.SoundValue);
		SaveJSonLogic.ArrayInsert(ref SaveData, "SoundMute", record.SoundMute);

		SaveJSonLogic.ArrayInsert(ref SaveData, "DailyDatas", record.DailyDatas);

		SaveJSonLogic.ArrayInsert(ref SaveData, "ConnectEvents", record.ConnectEvents);
		SaveJSonLogic.ArrayInsert(ref SaveData, "CouponEnable", record.CouponEnable);
	}

	/// <summary>
	/// Produces the same JSON as SaveInfo, but as UTF-8 bytes instead of a PlayerPrefs write;
	/// returns null until a load has happened. BinaryLoadInfo reverses it.
	/// </summary>
	public static byte[] GetDataBinary(PlayerController player)
	{
		if (!bLoad)
			return null;
		JSONClass SaveData = new JSONClass();
		
		SavePlayerInfo(ref SaveData, player);

		return System.Text.Encoding.UTF8.GetBytes(SaveData.ToString());
	}

	public static void LoadInfo(ref PlayerController p)
	{
		// A missing key yields string.Empty, which sends the player through p.Init instead of
		// parsing.
		string LoadData = PlayerPrefs.GetString(SaveKey, string.Empty);
		if (string.Empty != LoadData)
		{
			LoadRoot = JSON.Parse(LoadData);
			LoadPlayerInfo(LoadRoot, ref p);
		} else {
			p.Init();
		}

		// Gold, Attack, RecordGold and BestAttack display values are rebuilt from their digit
		// groups, because loading fills GValues only.
		p.record.Gold.ViewCheck();

		p.record.Attack.ViewCheck();
		p.record.RecordGold.ViewCheck();
		p.record.BestAttack.ViewCheck();

		// These refreshes run after the record is filled and its display values rebuilt, on both
		// the loaded path and the freshly initialised path.
		Static.GetInstance.GetUIManager().AllUpperUI();
		Static.GetInstance.GetQuestManager().MakeEnemyGold();
		
		p.MakeStat();
		// The stored Language int is cast to ETC.LANGUAGE and read through
		// Static.GetInstance.PlayerC, not through p.
		Static.GetInstance.GetLanguageManager().LanguageChange((ETC.LANGUAGE)Static.GetInstance.PlayerC.record.Language);
		
		// Only from this point does SaveInfo begin writing.
		if (!bLoad)
		{
			bLoad = true;
		}
	}

	
	/// <summary>
	/// Reads every field from the static LoadRoot, not from its parameter, so both callers assign
	/// LoadRoot immediately before calling.
	/// </summary>
	static void LoadPlayerInfo(string StrRcord, ref PlayerController p) 
	{
		var record = p.record;

		record.BugReward = LoadRoot["BugReward"].AsInt;
		record.RewardVersion = LoadRoot["RewardVersion"].AsInt;
		record.bPayment = LoadRoot["bPayment"].AsBool;
		
		// long.TryParse sets the field to 0 when the stored text is not a valid long; the same
		// holds for Skull and RecordPoint.
		long.TryParse(LoadRoot["Point"].Value.ToString(), out record.Point);
		long.TryParse(LoadRoot["Skull"].Value.ToString(), out record.Skull);
		
		record.Jewel = LoadRoot["Jewel"].AsInt;
		
		record.CurrentStage = LoadRoot["CurrentStage"].AsInt;
		// A stage of 0 or below, such as 0, is raised to 1, so the record never starts below stage
		// 1.
		if (record.CurrentStage <= 0)
			record.CurrentStage = 1;

		record.WeaponAcquireCount = LoadRoot["WeaponAcquireCount"].AsInt;
		record.WeaponEquipIndex = LoadRoot["WeaponEquipIndex"].AsInt;
		record.QuestAcquireCount = LoadRoot["QuestAcquireCount"].AsInt;
		
		record.RewardStage = LoadRoot["RewardStage"].AsInt;
		record.SkillPoint = LoadRoot["SkillPoint"].AsInt;
		
		record.CostumeIndex = LoadRoot["CostumeIndex"].AsInt;


		record.CurrentDay = LoadRoot["CurrentDay"].AsInt;
		record.bNaver = LoadRoot["bNaver"].AsBool;

		record.DungeonECount = LoadRoot["DungeonECount"].AsInt;
		record.DEMaxCount = LoadRoot["DEMaxCount"].AsInt;
		record.DungeonAcquireCount = LoadRoot["DungeonAcquireCount"].AsInt;

		record.Language = LoadRoot["Language"].AsInt;
		// UniqueKey and IGARewardKey are kept as raw strings, without conversion.
		record.UniqueKey = LoadRoot["UniqueKey"].Value;
		record.IGARewardKey = LoadRoot["IGARewardKey"].Value;

		long.TryParse(LoadRoot["RecordPoint"].Value.ToString(), out record.RecordPoint);
		
		SaveJSonLogic.LoadDateTime(ref LoadRoot, "LastConnectTime", ref record.LastConnectTime);
		SaveJSonLogic.LoadDateTime(ref LoadRoot, "ReviveTime", ref record.ReviveTime);
		

		SaveJSonLogic.LoadArray(ref LoadRoot, "Gold", ref record.Gold.GValues);
		SaveJSonLogic.LoadArray(ref LoadRoot, "Attack", ref record.Attack.GValues);
		SaveJSonLogic.LoadArray(ref LoadRoot, "RecordGold", ref record.RecordGold.GValues);
		SaveJSonLogic.LoadArray(ref LoadRoot, "BestAttack", ref record.BestAttack.GValues);
		
		SaveJSonLogic.LoadArray(ref LoadRoot, "QuestLevel", ref record.QuestLevels);
		SaveJSonLogic.LoadArray(ref LoadRoot, "QuestDateTime", ref record.QuestDateTimes);
		SaveJSonLogic.LoadArray(ref LoadRoot, "QuestSetSecTime", ref record.QuestSetSecTime);

		SaveJSonLogic.LoadArray(ref LoadRoot, "WeaponLevels", ref record.WeaponLevels);

		SaveJSonLogic.LoadArray(ref LoadRoot, "FriendLevel", ref record.FriendLevels);
		SaveJSonLogic.LoadArray(ref LoadRoot, "GrowthLevels", ref record.GrowthLevels);

		SaveJSonLogic.LoadArray(ref LoadRoot, "PlayerBuffs", ref record.PlayerBuffs);

		SaveJSonLogic.LoadArray(ref LoadRoot, "FriendDelays", ref record.FriendDelays);
		SaveJSonLogic.LoadArray(ref LoadRoot, "FriendRunCheck", ref record.FriendRunCheck);

		SaveJSonLogic.LoadArray(ref LoadRoot, "SkillLevels", ref record.SkillLevels);
		SaveJSonLogic.LoadArray(ref LoadRoot, "CostumeLevels", ref record.CostumeLevels);
		SaveJSonLogic.LoadArray(ref LoadRoot, "TreasureLevels", ref record.TreasureLevels);
		
		SaveJSonLogic.LoadArray(ref LoadRoot, "RecordDatas", ref record.RecordDatas);
		SaveJSonLogic.LoadArray(ref LoadRoot, "CheckTimes", ref record.CheckTimes);


		SaveJSonLogic.LoadArray(ref LoadRoot, "SoundValue", ref record.SoundValue);
		SaveJSonLogic.LoadArray(ref LoadRoot, "SoundMute", ref record.SoundMute);

		SaveJSonLogic.LoadArray(ref LoadRoot, "DailyDatas", ref record.DailyDatas);

		SaveJSonLogic.LoadArray(ref LoadRoot, "ConnectEvents", ref record.ConnectEvents);
		SaveJSonLogic.LoadArray(ref LoadRoot, "CouponEnable", ref record.CouponEnable);
	}
		
	/// <summary>
	/// Reverses GetDataBinary by decoding UTF-8 and filling the record. Unlike LoadInfo, it does
	/// not call ViewCheck, refresh the UI or set bLoad.
	/// </summary>
	public static void BinaryLoadInfo(byte[] Data, ref PlayerController p)
    {
		string LoadData = System.Text.Encoding.UTF8.GetString(Data);

		LoadRoot = JSON.Parse(LoadData);
		LoadPlayerInfo(LoadRoot, ref p);
	}
}
