using UnityEngine;
using System;
using System.Collections.Generic;

//무기별 정보
public class WeaponInfo
{
	public string name;			//무기이름
	public string name_en;      //무기 영어 이름
	public int sprite_index;	//무기 스프라이트
	public GreateValue add_attack;	//레벨당 추가 공격력
	public List<GreateValue> attacks;    //공격력 리스트
	public List<GreateValue> upgrade_golds; //무기 업그레이드 비용 리스트

    /// <summary>
    /// Both lists are created empty here. Parser fills them with 10 attacks and 10 upgrade costs
    /// per weapon.
    /// </summary>
    public WeaponInfo() 
	{
		attacks = new List<GreateValue>();    //공격력 리스트
		upgrade_golds = new List<GreateValue>(); //무기 업그레이드 비용 리스트
	}
	public string GetName()
    {
		ETC.LANGUAGE language = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
		switch(language)
        {
			case ETC.LANGUAGE.KOREAN:
				return name;
			case ETC.LANGUAGE.ENGLISH:
				return name_en;
        }
		// Any language other than Korean or English gets the Korean name.
		return name;
    }
}

public class WeaponManager : MonoBehaviour
{
	//무기별 정보 리스트
	public List<WeaponInfo> WeaponInfoList = new List<WeaponInfo>();



	//임시 무기 업그레이드 골드 합계
	internal StoreGV TempWeaponGold = new StoreGV();
	//최대 무기 업그레이드 골드 합계
	internal StoreGV MaxWeaponGold = new StoreGV();
	public void Parser()
	{
		// The list index follows the order in the WEAPONDATA array. WeaponLevels and the acquire
		// and equip indices in the record use the same index.
		var JsonData = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.WEAPON).GetSubName("WEAPONDATA");
		for (int weaponindex = 0; weaponindex < JsonData.Count; weaponindex++)
		{
			WeaponInfo TempWepoonInfo = new WeaponInfo();
			TempWepoonInfo.name = JsonData[weaponindex]["NAME"].Value;
			TempWepoonInfo.name_en = JsonData[weaponindex]["NAME_EN"].Value;
			TempWepoonInfo.sprite_index = JsonData[weaponindex]["SPRITE_INDEX"].AsInt;
			GreateValue BaseAttack = new GreateValue((ETC.GRATEVALUE_GRADE)(JsonData[weaponindex]["ATTACK_GRADE"].AsInt), JsonData[weaponindex]["ATTACK"].AsFloat);
			TempWepoonInfo.attacks.Add(BaseAttack);
			// Each level adds 10% of the base attack. For example, base 100 gives levels 1 through
			// 10 = 100, 110, 120 ... 190.
			TempWepoonInfo.add_attack = BaseAttack * level_addattack;

			for (int level = 1; level < 10; level++)
			{
				TempWepoonInfo.attacks.Add(BaseAttack * (1 + level_addattack * level));
			}

			ETC.GRATEVALUE_GRADE upgrademoneygrade = (ETC.GRATEVALUE_GRADE)JsonData[weaponindex]["UPGRADEGOLD_GRADE"].AsInt;
			for (int upgrade = 1; upgrade <= 10; upgrade++)
			{

				// Costs come from the keys UPGRADEGOLD1 to UPGRADEGOLD10, so upgrade_golds[level]
				// is the price of going from that level to the next.
				float TempUpgradeGold = JsonData[weaponindex][string.Format("UPGRADEGOLD{0}", upgrade)].AsFloat;
				TempWepoonInfo.upgrade_golds.Add(new GreateValue(upgrademoneygrade, TempUpgradeGold));
			}


			WeaponInfoList.Add(TempWepoonInfo);
		}
	}

	//무기 이름 텍스트
	public string GetWeaponName(int index)
	{
		if (index >= WeaponInfoList.Count)
			return string.Empty;
		// Always returns the Korean name, unlike WeaponInfo.GetName.
		return WeaponInfoList[index].name;
	}
	//지정된 레벨의 무기 공격력 텍스트
	public string GetStrWeaponAttack(int index, int level)
	{
		GreateValue gv = GetWeaponAttack(index, level);
		if (gv == null)
			return string.Empty;
		return gv.ToString();
	}
	//총 공격력 계산하기
	public string GetStrResultWeaponAttack(int index, int level)
    {
		GreateValue DamageGv = Static.GetInstance.GetWeaponManager().GetWeaponAttack(index, level);
		if (DamageGv == null)
			return string.Empty;
		float AddPowerValue = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.POWER_UP) / 1000f;
		double AddClockData = Static.GetInstance.GetDungeonManger().GetClockData(PLAYER.TREASURE.RED_CLOCK) / 100d;
		float AddTPowerValue = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.PT_POWER_UP) / 1000f;
		double AddValue = 1 + AddPowerValue + AddClockData;
		// The power-up and red clock bonuses are added together, then PT_POWER_UP is applied as a
		// separate multiplier. For example, +20%, +10% and +50% give 1.3 × 1.5 = 1.95 times the
		// base.
		GreateValue TempGv = DamageGv * AddValue;
		GreateValue ResultGv = TempGv * (AddTPowerValue + 1);
		return ResultGv.ToString();
	}
	public GreateValue GetWeaponAttack(int index, int level)
	{
		if (index >= WeaponInfoList.Count)
			return null;

		// level is 1-based. Levels below 1 or above the table size return null.
		int convertlevel = level - 1;
		if (convertlevel >= WeaponInfoList[index].attacks.Count || convertlevel < 0)
			return null;

		return WeaponInfoList[index].attacks[convertlevel];
	}

	//레벨마다 상승하는 무기 정보
	public string GetStrWeaponAddAttack(int index)
	{
		GreateValue gv = GetWeaponAddAttack(index);
		if (gv == null)
			return string.Empty;
		return string.Format("+ {0}", gv.ToString());
	}

	public GreateValue GetWeaponAddAttack(int index)
	{
		if (index >= WeaponInfoList.Count)
			return null;

		return WeaponInfoList[index].add_attack;
	}


	//무기 업그레이드 가능여부 체크
	public bool IsUpgrade(int index)
	{
		if (index >= WeaponInfoList.Count)
			return false;

		int AcquireLevel = Static.GetInstance.PlayerC.record.WeaponLevels[index];
		// A weapon already held can level up until it reaches WEAPON_MAX_LEVEL. The next weapon,
		// at WeaponAcquireCount + 1, unlocks only after the weapon before it is at max level.
		if (index <= Static.GetInstance.PlayerC.record.WeaponAcquireCount)
		{
			if (AcquireLevel < WEAPON_MAX_LEVEL)
				return true;
		}
		else
		{
			if (index + 1 <= WeaponInfoList.Count)
			{
				if (index == Static.GetInstance.PlayerC.record.WeaponAcquireCount + 1)
				{
					int BeforeWeaponLevel = Static.GetInstance.PlayerC.record.WeaponLevels[index - 1];
					if (WEAPON_MAX_LEVEL == BeforeWeaponLevel)
						return true;
				}
			}
		}
		return false;
	}

	public bool UpgradeWeapon(int index)
	{
		if (IsUpgrade(index) == false)
			return false;

		int UpgradeWeaponLevel = Static.GetInstance.PlayerC.record.WeaponLevels[index];
		GreateValue DeleteGold = GetWeaponUpgradeGold(index, UpgradeWeaponLevel);
		if (DeleteGold == null)
			return false;
		if (Static.GetInstance.PlayerC.DelGold(DeleteGold) == true)
		{
			//처음 업그레이드한 경우
			if (index > Static.GetInstance.PlayerC.record.WeaponAcquireCount)
			{
				//마지막 장착 무기와 획득한 무기가 같은 경우
				if (Static.GetInstance.PlayerC.record.WeaponEquipIndex == Static.GetInstance.PlayerC.record.WeaponAcquireCount)
				{
					//새롭게 획득한 무기를 장착해준다.
					Static.GetInstance.PlayerC.record.WeaponEquipIndex = index;
				}
				//새롭게 획득한 무기 등록
				Static.GetInstance.PlayerC.record.WeaponAcquireCount = index;
			}
			//무기 레벨업
			Static.GetInstance.PlayerC.record.WeaponLevels[index] += 1;
			//공격력 최신화
			Static.GetInstance.PlayerC.SetAttack();
			//주의앙에 인덱스가 미정이 되므로 먼저 해준다.
			Static.GetInstance.GetUIManager().GetWeaponUI().SetListPos();
			//NEW 이미지 표시
			Static.GetInstance.GetUIManager().WeaponNewImgCheck();


			return true;
		}
		return false;
	}
	public bool MaxUpgradeWeapon(int index)
	{
		if (IsUpgrade(index) == false)
			return false;

		// Upgrades one level at a time until level 10 or until gold runs out. It returns true even
		// if no level was bought.
		while (Static.GetInstance.PlayerC.record.WeaponLevels[index] < WEAPON_MAX_LEVEL)
		{
			if (UpgradeWeapon(index) == false)
				break;
		}
		return true;
	}
	//최대 무기 강화시 필요한 골드 반환
	public bool GetMaxUpgradeWeapon(int index, ref string StrNeedGold, ref int UpgradeWeaponLevel)
	{
		bool bMax = false;
		//만약 업그레이드 할수 없는 상태면
		if (IsUpgrade(index) == false)
			return false;

		//현재 무기 레벨
		int NowWeaponLevel = Static.GetInstance.PlayerC.record.WeaponLevels[index];
		MaxWeaponGold.Init();
		TempWeaponGold.Init();
		// The spend is simulated on a copy of the current gold, so the player's gold is not
		// touched.
		TempWeaponGold.Add(Static.GetInstance.PlayerC.record.Gold.CurrentGValue);
		//최대 레벨이 될때까지
		while (NowWeaponLevel < WEAPON_MAX_LEVEL)
		{
			//무기 레벨에 맞는 골드 획득
			GreateValue NeedGold = GetWeaponUpgradeGold(index, NowWeaponLevel);
			if (NeedGold == null)
				break;
			//최대 레벨 강화시 필요한 비용 합산
			if (TempWeaponGold.Delete(NeedGold) == true)
			{
				//실제 무기 구매에 필요한 골드 합산
				MaxWeaponGold.Add(NeedGold);

				//무기 레벨업
				NowWeaponLevel += 1;
				bMax = true;
			}
			else
			{
				//만약 처음 무기 구매라면 그건 포함
				if (Static.GetInstance.PlayerC.record.WeaponLevels[index] == NowWeaponLevel)
				{
					NowWeaponLevel++;
					//실제 무기 구매에 필요한 골드 합산
					MaxWeaponGold.Add(NeedGold);
				}
				//골드가 부족하면 구매를 하지 않도록 한다.
				break;
			}
		}

		UpgradeWeaponLevel = NowWeaponLevel;
		StrNeedGold = MaxWeaponGold.ToString();

		return bMax;
	}

	//무기 업그레이드 비용 리턴
	public string GetStrWeaponUpgradeGold(int index, int level)
	{
		if (level == WEAPON_MAX_LEVEL)
			return "MAX";

		GreateValue gv = GetWeaponUpgradeGold(index, level);
		if (gv == null)
			return string.Empty;
		return gv.ToString();
	}
	//지정된 레벨의 무기 업그레이드 비용 카운트
	public GreateValue GetWeaponUpgradeGold(int index, int level)
	{
		if (index >= WeaponInfoList.Count)
			return null;
		if (level >= WeaponInfoList[index].upgrade_golds.Count || level < 0)
			return null;

		// A DISCOUNT growth value of 100 takes 10% off the price.
		float Discount = 1 - Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.DISCOUNT) / 1000f;
		return WeaponInfoList[index].upgrade_golds[level] * Discount;
	}

	//레벨당 추가되는 공격력
	public static float level_addattack = 0.1f;
	//무기 강화 최대 레벨
	public static int WEAPON_MAX_LEVEL = 10;
}
