/*
 * Loads the costume table from the COSTUME JSON list into CostumeContainer and answers lookups
 * against it, combining table rows with the player's saved CostumeLevels. Parser must run before
 * any getter, since each getter returns an empty string, zero or false for a costume not in the
 * container. A costume counts as owned once its level is above zero. IsUpgrade allows a purchase
 * based on ownership and the stage record, and Upgrade spends jewels, raises the level and
 * rebuilds player stats.
 */
using UnityEngine;
using System.Collections.Generic;
using PLAYER;
using ETC;

public class CostumeManager : MonoBehaviour {

	/// <summary>
	/// Keyed by costume enum; filled only by Parser and read by every other method here.
	/// </summary>
	public Dictionary<COSTUME, CostumeInfo> CostumeContainer = new Dictionary<COSTUME, CostumeInfo>();

	public CostumeManager()
	{
	}

	public void Parser()
	{
		SimpleJSON.JSONArray cList = Static.GetInstance.GetJsonManager().GetJsonObj(JSON_TYPE.COSTUME).GetSubName("COSTUME");

		for(int i = 0; i < cList.Count; i++)
		{
			CostumeInfo cInfo = new CostumeInfo();
			// The key is the array position, not a field of the row, so the JSON rows must follow
			// the COSTUME enum order: row 0 becomes COSTUME value 0.
			COSTUME ctype = (COSTUME)i;

			cInfo.name = cList[i]["NAME"].Value;
			cInfo.name_en = cList[i]["NAME_EN"].Value;
			cInfo.script = cList[i]["SCRIPT"].Value;
			cInfo.script_en = cList[i]["SCRIPT_EN"].Value;

			cInfo.sprite_index = cList[i]["SPRITE_INDEX"].AsInt;
			cInfo.need_stage = cList[i]["NEED_STAGE"].AsInt;
			cInfo.point_type = cList[i]["POINT_TYPE"].AsInt;
			cInfo.point = cList[i]["POINT"].AsInt;
			cInfo.value_type = cList[i]["VALUE_TYPE"].AsInt;
			cInfo.value = cList[i]["VALUE"].AsInt;

			// Dictionary.Add throws on an existing key, so calling Parser a second time without
			// clearing the container fails on the first row.
			CostumeContainer.Add(ctype,cInfo);
		}
	}

	public string GetCostumeName(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == true)
		{
			return CostumeContainer[ctype].GetName();
		}

		return string.Empty;
	}

	public int GetCostumeStage(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == true)
		{
			return CostumeContainer[ctype].need_stage;
		}
		
		return 0;
	}

	public int GetCostumePoint(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == true)
		{
			return CostumeContainer[ctype].point;
		}
		
		return 0;
	}	

	public string GetStrCostumePoint(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == true)
		{
			// CostumeLevels is indexed by the enum's integer value, so the array must be long
			// enough for every costume that has a table row.
			int level = Static.GetInstance.PlayerC.record.CostumeLevels[(int)ctype];
			// Owned costumes show a fixed label in the current language; unowned ones show their
			// jewel price, e.g. point 300 gives "300".
			if(level > 0)
			{
				if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN) == true)
				{
					return "구매완료";
				}
				else
				{
					return "Purchase";
				}
			}
			else
			{
				return GetCostumePoint(ctype).ToString();
			}
		}

		return string.Empty;
	}

	public bool IsCostumeOn(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == true)
		{
			// The default costume reports as on without consulting the saved level.
			if(ctype == COSTUME.NORMAL)
			{
				return true;
			}

			int level = Static.GetInstance.PlayerC.record.CostumeLevels[(int)ctype];

			if(level > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return false;
	}

	public int GetCostumeValue(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == true)
		{
			return CostumeContainer[ctype].value;
		}

		return 0;
	}

	public string GetStrStat(COSTUME ctype)
	{
		// Some entries embed the table's VALUE, e.g. value 20 for SKELETON gives a 20%
		// critical-chance line; the rest are fixed text. Any costume not listed falls through to
		// an empty string.
		if(Static.GetInstance.GetLanguageManager().IsLang(LANGUAGE.KOREAN) == true)
		{
			switch(ctype)
			{
			case COSTUME.NORMAL:
				return "의상의 능력은 착용하지 않아도 적용됩니다.";
			case COSTUME.FROG:
				return string.Format("광고시청 보상 {0}% 증가", GetCostumeValue(ctype));
			case COSTUME.SKELETON:
				return string.Format("크리티컬 확률 {0}% 증가", GetCostumeValue(ctype));
			case COSTUME.ARCHERY:
				return string.Format("크리티컬 데미지 {0}% 증가\n(최종데미지에 증가)", GetCostumeValue(ctype));
			case COSTUME.GENERAL:
				return string.Format("공격력 데미지 {0}% 증가\n(최종데미지에 증가)", GetCostumeValue(ctype));
			case COSTUME.ELF:
				return "더블샷이 트리플 샷으로 업그레이드";
			case COSTUME.RAP:
				return "공격력 버프가 5배에서 10배로 강화됩니다.";
			case COSTUME.MANSOUR:
				return "매수 스킬이 퀘스트 보상의 3배를 획득합니다.";
			case COSTUME.MARINE:
				return "던전 공격력이 50% 증가합니다.\n(최종데미지에 증가)";
			case COSTUME.DEVIL:
				return "퀘스트 보상이 30% 증가합니다.\n(최종금액에 증가)";
			case COSTUME.BEE:
				return "겁쟁이 스킬의 효과가 50% 증가합니다.";
			case COSTUME.MAGICIAN:
				return "마법사 스킬발동 확률이 30%증가합니다.";
			}
		}
		else
		{
			switch(ctype)
			{
			case COSTUME.NORMAL:
				return Static.GetInstance.GetTextManager().GetText(32);
			case COSTUME.FROG:
				return string.Format("Reward watching advertising {0}% Increase", GetCostumeValue(ctype));
			case COSTUME.SKELETON:
				return string.Format("Critical Probability {0}% Increase", GetCostumeValue(ctype));
			case COSTUME.ARCHERY:
				return string.Format("Critical attack {0}% Increase", GetCostumeValue(ctype));
			case COSTUME.GENERAL:
				return string.Format("attack {0}% Increase", GetCostumeValue(ctype));
			case COSTUME.ELF:
				return "Double shots are upgraded to triple shots.";
			case COSTUME.RAP:
				return "Attack Effect is increased from 5 to 10 times";
			case COSTUME.MANSOUR:
				return "Purchase skill gains 3 times of quest reward";
			case COSTUME.MARINE:
				return "Dungeon damage increased by 50 %.";
			case COSTUME.DEVIL:
				return "Quest rewards increase by 30%";
			case COSTUME.BEE:
				return "The effect of Coward skill increases by 50%";
			case COSTUME.MAGICIAN:
				return "Increases the gigantic fireball chance of the wizard by 30%";
			}
		}
		return string.Empty;
	}

	public bool IsUpgrade(COSTUME ctype)
	{
		if(CostumeContainer.ContainsKey(ctype) == false)
		{
			return false;
		}

		int level = Static.GetInstance.PlayerC.record.CostumeLevels[(int)ctype];
		
		// Owned costumes can't be bought again, so Upgrade only ever moves a costume's level from
		// 0 to 1.
		if(level > 0)
		{
			return false;
		}
		
		int needStage = GetCostumeStage(ctype);
		
		// Example: need_stage 20 with MAX_STAGE 19 refuses; MAX_STAGE 20 allows it.
		if(needStage > Static.GetInstance.PlayerC.record.GetRecordData(RECORD.MAX_STAGE))
		{
			return false;
		}
		
		return true;
	}

	public bool Upgrade(COSTUME ctype)
	{
		bool retVal = false;

		if(IsUpgrade(ctype) == false)
		{
			return retVal;
		}

		int point = GetCostumePoint(ctype);
		// Level and stats change only when DelJewel returns true; otherwise nothing is altered and
		// false is returned.
		if(Static.GetInstance.PlayerC.DelJewel(point) == true)
		{
			retVal = true;
			Static.GetInstance.PlayerC.record.CostumeLevels[(int)ctype] += 1;
			Static.GetInstance.PlayerC.MakeStat();
		}

		return retVal;
	}
}
