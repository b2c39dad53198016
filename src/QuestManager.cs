/*
 * Loads quest definitions and per-level upgrade costs from the quest JSON. It then runs a
 * once-a-second coroutine that pays each active quest's reward when its server-time deadline
 * passes and sets the next deadline. Quest state (levels, deadlines, acquire count) lives in the
 * player record. This class combines that state with growth, treasure, costume and skill bonuses
 * to produce costs, rewards, timers and display text. Levelling a quest spends gold and rebuilds
 * the per-enemy gold that GetEnemyGold and the store's gold offers scale from. Parser must run
 * before the other methods, since they index QuestList and QuestGoldContainer.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Position in this list is the quest slot index shared with the record's QuestLevels,
    /// QuestDateTimes and QuestSetSecTime arrays.
    /// </summary>
    public List<QuestInfo> QuestList = new List<QuestInfo>();
    /// <summary>
    /// One level-to-cost table per quest slot, filled by Parser from the QUESTLEVELGOLD rows.
    /// </summary>
    public List<QuestLevelGold> QuestGoldContainer = new List<QuestLevelGold>();
    /// <summary>
    /// Running total rebuilt from scratch by MakeEnemyGold and read by GetEnemyGold.
    /// </summary>
    StoreGV EnemyGold = new StoreGV();
    /// <summary>
    /// Scratch copy of the player's gold. IsQuestLevelup subtracts the cost from this copy to test
    /// affordability, which leaves the real gold untouched.
    /// </summary>
    internal StoreGV TempQuestGold = new StoreGV();

    /// <summary>
    /// One WaitForSeconds instance, reused by every iteration of SecTimeProcess.
    /// </summary>
    WaitForSeconds SecTime = new WaitForSeconds(1f);

    /// <summary>
    /// Cache for GetQuestLevelAddGoldPer; -1 matches no real level, so the first call always
    /// computes the factor.
    /// </summary>
    int before_quest_level = -1;
    float quest_level_add = 1f;
    
    public void Parser()
    {
        JSONArray dataArray = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.QUEST).GetSubName("QUESTDATA");

        // QUESTDATA row order defines each quest's index.
        for (int i = 0; i < dataArray.Count; i++)
        {
            QuestInfo info = new QuestInfo();
            info.name = dataArray[i]["NAME"].Value;
            info.name_en = dataArray[i]["NAME_EN"].Value;
            info.time = dataArray[i]["TIME"].AsInt;
            info.level_gold = new GreateValue((ETC.GRATEVALUE_GRADE)dataArray[i]["LEVELGOLD_GRADE"].AsInt, dataArray[i]["LEVELGOLD"].AsFloat);
            info.buy_gold = new GreateValue((ETC.GRATEVALUE_GRADE)dataArray[i]["BUYGOLD_GRADE"].AsInt, dataArray[i]["BUYGOLD"].AsFloat);
            info.reward_gold = new GreateValue((ETC.GRATEVALUE_GRADE)dataArray[i]["REWARDGOLD_GRADE"].AsInt, dataArray[i]["REWARDGOLD"].AsFloat);
            info.need_level = dataArray[i]["NEED_QUESTLEVEL"].AsInt;
            QuestList.Add(info);
        }

        // One gold table per quest slot; MAX_QUEST_COUNT (50) must match the QUEST_GOLD0..49 columns
        // read below and the quest loop in MakeEnemyGold.
        for (int i = 0; i < (int)PLAYER.DATA.MAX_QUEST_COUNT; i++)
        {
            QuestGoldContainer.Add(new QuestLevelGold());
        }

        JSONArray levelGoldArray = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.QUEST).GetSubName("QUESTLEVELGOLD");

        for (int j = 0; j < levelGoldArray.Count; j++)
        {
            
            // LEVEL is the quest level the cost row applies to; GetQuestUpgradeGold looks up the
            // current level plus one.
            int lv = levelGoldArray[j]["LEVEL"].AsInt;
            for (int i = 0; i < (int)PLAYER.DATA.MAX_QUEST_COUNT; ++i)
            {
                float _value = levelGoldArray[j][string.Format("QUEST_GOLD{0}",i)].AsFloat;
                ETC.GRATEVALUE_GRADE _grade = (ETC.GRATEVALUE_GRADE)levelGoldArray[j][string.Format("QUEST_GRADE{0}", i)].AsInt;
                // Dictionary.Add throws if two rows share the same LEVEL.
                QuestGoldContainer[i].GoldContainer.Add(lv, new GreateValue(_grade, _value));
            }
            

        }

        // Each call to Parser appends the rows again and starts one more coroutine, so rewards
        // would then be checked once per coroutine each second.
        StartCoroutine(SecTimeProcess());
    }

    /// <summary>
    /// Runs for as long as the component stays active. It waits one second before each check, so
    /// the first payout check happens one second after Parser.
    /// </summary>
    IEnumerator SecTimeProcess()
    {
        while (true)
        {
            yield return SecTime;
            QuestReward();
        }
    }

    public void QuestReward()
    {
        // A quest earns only while its level is above 0. Once its deadline passes, one reward is
        // paid and QuestTimeSet restarts the timer from the current server time. A quest left for
        // three cycles while the game was closed therefore still pays once. The reward skill is
        // rolled separately for each payout.
        for (int i = 0; i < Static.GetInstance.PlayerC.record.QuestDateTimes.Length; i++)
        {
            if (Static.GetInstance.PlayerC.record.QuestLevels[i] > 0)
            {
                if ((Static.GetInstance.PlayerC.record.QuestDateTimes[i] - Static.GetInstance.GetNetworkManager().GetServerTime()).TotalSeconds <= 0)
                {
                    GreateValue gold = Static.GetInstance.GetQuestManager().GetQuestRewardGold(i);
                    float _skill = SkillAddQuestReward();
                    if(_skill > 1f)
                    {
                        gold *= _skill;
                    }
                    Static.GetInstance.PlayerC.AddGold(gold, false);
                    QuestTimeSet(i);
                }
            }
        }
    }

    /// <summary>
    /// Checks run in order: index range, required growth level, unlock order, the 299 level cap,
    /// whether a cost row exists for the next level, and affordability. Only the last check touches
    /// gold, and only the scratch copy.
    /// </summary>
    public bool IsQuestLevelup(int index)
    {
        if (index >= QuestList.Count)
            return false;

        TempQuestGold.Init();
        TempQuestGold.Add(Static.GetInstance.PlayerC.record.Gold.CurrentGValue);
        
        int NeedQLevel = GetNeedQuestLevel(index);
        int GrowthQLevel = Static.GetInstance.PlayerC.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.BUTLER_TRAINING];
        if (NeedQLevel > GrowthQLevel)
            return false;

        // Quests unlock one at a time. With QuestAcquireCount at 2, indexes 0 through 3 pass and
        // index 4 is refused.
        if (Static.GetInstance.PlayerC.record.QuestAcquireCount + 1 < index)
            return false;

        if (Static.GetInstance.PlayerC.record.QuestLevels[index] >= 299)
            return false;

        // Null when the table has no row for the next level, so the highest LEVEL in the data also
        // caps the quest.
        GreateValue quest_limit_up_gold = GetQuestUpgradeGold(index);
        if (quest_limit_up_gold == null)
            return false;

        if (TempQuestGold.Delete(quest_limit_up_gold))
            return true;
        
        return false;
    }

    public bool QuestLevelup(int index)
    {
        if (!IsQuestLevelup(index))
            return false;

        if (index >= QuestList.Count)
            return false;

        // The cost charged is always the one for the next single level, even when the skill below
        // adds five levels.
        GreateValue quest_limit_up_gold = GetQuestUpgradeGold(index);
        if (Static.GetInstance.PlayerC.DelGold(quest_limit_up_gold))
        {
            // QuestAcquireCount holds the highest quest index ever levelled, which is the value
            // IsQuestLevelup's unlock check reads.
            if (Static.GetInstance.PlayerC.record.QuestAcquireCount < index)
                Static.GetInstance.PlayerC.record.QuestAcquireCount = index;
            
            // IsSkillRun rolls the QUEST_LEVELUP chance anew on each level-up.
            if (Static.GetInstance.GetSkillManager().IsSkillRun(SKILL.TYPE.QUEST_LEVELUP))
            {
                Static.GetInstance.PlayerC.record.QuestLevels[index] += 5;
            }
            else
            {
                Static.GetInstance.PlayerC.record.QuestLevels[index]++;
            }

            // The level-up skill can step past the 299 cap; 296 + 5 = 301 is pulled back to 299.
            if(Static.GetInstance.PlayerC.record.QuestLevels[index] > 299)
            {
                Static.GetInstance.PlayerC.record.QuestLevels[index] = 299;
            }

            // Reward gold depends on quest level, so the per-enemy gold is rebuilt after every
            // successful level-up.
            MakeEnemyGold();
            
            Static.GetInstance.GetUIManager().QuestNewImgCheck();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Also stores the cycle length that was used. GetQuestTimePer measures progress against that
    /// stored length, so a growth change during a running cycle does not shift the progress bar.
    /// </summary>
    public void QuestTimeSet(int index)
    {
        if (index >= QuestList.Count)
            return;
        
        Static.GetInstance.PlayerC.record.QuestDateTimes[index] = Static.GetInstance.GetNetworkManager().GetServerTime().AddSeconds(Static.GetInstance.GetQuestManager().GetQuestSecTime(index));
        Static.GetInstance.PlayerC.record.QuestSetSecTime[index] = Static.GetInstance.GetQuestManager().GetQuestSecTime(index);
    }

    public string GetQuestName(int index)
    {
        if (index >= QuestList.Count)
            return string.Empty;

        return QuestList[index].GetName();
    }
    

    /// <summary>
    /// The QUEST_TIME growth value is a fraction in thousandths. For example, a 3600-second quest
    /// with growth 250 gets 3600 × 0.75 = 2700 seconds. The result never drops below 1 second, and
    /// indexes past the list get 7200.
    /// </summary>
    public int GetQuestSecTime(int index)
    {
        if (index >= QuestList.Count)
            return 7200;

        float growth_time_per = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.QUEST_TIME) / 1000f;

        int result = (int)(QuestList[index].time * (1f - growth_time_per));
        if (result <= 0)
            result = 1;

        return result;
    }

    /// <summary>
    /// Returns cycle progress from 0 to 1. For example, a 100-second cycle with 25 seconds left
    /// gives (100000 − 25000) / 100000 = 0.75. Once the deadline has passed it returns 0 until the
    /// reward tick restarts the timer. It falls back to the quest's base time when no cycle length
    /// is stored. QuestLevels is indexed without a range check.
    /// </summary>
    public float GetQuestTimePer(int index)
    {
        if (Static.GetInstance.PlayerC.record.QuestLevels[index] > 0)
        {
            TimeSpan resultTime = Static.GetInstance.PlayerC.record.QuestDateTimes[index] - Static.GetInstance.GetNetworkManager().GetServerTime();

            if (resultTime.TotalMilliseconds < 0)
                return 0;

            int recordTime = Static.GetInstance.PlayerC.record.QuestSetSecTime[index];
            float total_milli = 60f;
            if (recordTime > 0)
                total_milli = recordTime * 1000;
            else
                total_milli = QuestList[index].time * 1000;

            return (total_milli - (float)resultTime.TotalMilliseconds) / total_milli;
        }
        
        return 0;
    }

    public string GetQuestTime(int index)
    {
        if (index >= QuestList.Count)
            return "NONE";

        if (index >= Static.GetInstance.PlayerC.record.QuestLevels.Length)
            return "NONE";

        // An active quest shows the time left until its deadline. An inactive one shows the table
        // time, not the growth-shortened one from GetQuestSecTime.
        if (Static.GetInstance.PlayerC.record.QuestLevels[index] > 0)
        {
            TimeSpan resultTime = Static.GetInstance.PlayerC.record.QuestDateTimes[index] - Static.GetInstance.GetNetworkManager().GetServerTime();            
            
            // Whole hours, so a cycle of a day or more shows 24 hours or more.
            return string.Format("{0:00}:{1:00}:{2:00}", (int)resultTime.TotalHours, resultTime.Minutes, resultTime.Seconds);
        }
        else
        {
            // Splits seconds into h:m:s; 3725 seconds shows as 01:02:05.
            int hour = QuestList[index].time / 3600;
            int min = ((QuestList[index].time % 3600) / 60);
            int sec = (QuestList[index].time % 60);

            return string.Format("{0:00}:{1:00}:{2:00}", hour, min, sec);
        }
    }

    public string GetStrQuestLevelGold(int index)
    {
        if (index >= QuestList.Count)
            return string.Empty;

        return string.Format("+ {0}", GetQuestLevelGold(index).ToString());
    }

    /// <summary>
    /// The NECK treasure value (a percent) and the DEVIL costume (+0.3) only scale the
    /// QUEST_REWARD_UP growth bonus, so with growth 0 they have no effect. Example: growth 200,
    /// treasure 10, costume on gives item_value 1.4, growth_per 0.2 × 1.4 = 0.28, and level gold ×
    /// 1.28.
    /// </summary>
    public GreateValue GetQuestLevelGold(int index)
    {
        if (index >= QuestList.Count)
            return null;

        float item_value = 1f + Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.NECK) * 0.01f;
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.DEVIL))
            item_value += 0.3f;
        
        float growth_per = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.QUEST_REWARD_UP) / 1000f * item_value;
        return QuestList[index].level_gold * (1f + growth_per);
    }

    public string GetStrQuestUpgradeGold(int index)
    {
        if (index >= QuestList.Count)
            return string.Empty;

        GreateValue limit_up = GetQuestUpgradeGold(index);
        if (limit_up == null)
            return string.Empty;

        return string.Format("{0}", limit_up.ToString());
    }

    /// <summary>
    /// Price of raising the quest by one level, reduced by the DISCOUNT growth value in
    /// thousandths; DISCOUNT 100 charges 90%. Returns null when no row exists for the next level.
    /// </summary>
    public GreateValue GetQuestUpgradeGold(int index)
    {
        if (index >= QuestList.Count)
            return null;

        int q_level = Static.GetInstance.PlayerC.record.QuestLevels[index] + 1;

        if (QuestGoldContainer[index].GoldContainer.ContainsKey(q_level))
        {
            float discount_per = 1f - Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.DISCOUNT) / 1000f;
            return QuestGoldContainer[index].GoldContainer[q_level] * discount_per;
        }
        
        return null;
    }

    public string GetStrQuestRewardGold(int index)
    {
        if (index >= QuestList.Count)
            return string.Empty;
        
        return GetQuestRewardGold(index).ToString();
    }

    

    /// <summary>
    /// Uses the same bonus as GetQuestLevelGold, then adds 50% per level above 1. Level 1 pays 1×,
    /// level 3 pays 2×. Level 0 is floored to the level-1 rate.
    /// </summary>
    public GreateValue GetQuestRewardGold(int index)
    {
        if (index >= QuestList.Count)
            return null;

        int q_level = Static.GetInstance.PlayerC.record.QuestLevels[index] - 1;
        if (q_level < 0)
            q_level = 0;

        float item_value = 1f + Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.NECK) * 0.01f;
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.DEVIL))
            item_value += 0.3f;

        float growth_per = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.QUEST_REWARD_UP) / 1000f * item_value;
        return QuestList[index].reward_gold * (1f + growth_per) * (1f + 0.5f * q_level);
    }

    public int GetNeedQuestLevel(int index)
    {
        // Returns 1000 for an unknown index, so IsQuestLevelup's comparison with the growth level
        // refuses it.
        if (index >= QuestList.Count)
            return 1000;

        return QuestList[index].need_level;
    }

    public string GetStrNeedQuestLevel(int index)
    {
        int nlevel = GetNeedQuestLevel(index);
        // No requirement text is shown when the needed level is 0 or less.
        if (nlevel <= 0)
            return string.Empty;

        if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
        {
            return string.Format("협상의 달인\n{0}Lv 필요", nlevel);
        }

        return string.Format("master of negotiation\n{0}Lv Required", nlevel);
    }

    public void MakeStat()
    {
        
    }

    /// <summary>
    /// Rebuilds the per-enemy gold. It seeds GValues[0] with 30, then adds a share of each active
    /// quest's reward. A cycle over 60 seconds divides the reward by its whole minutes: 600 seconds
    /// gives a tenth, and 150 seconds divides by 2 because the division is integer. A grade above A
    /// moves one grade down with its value multiplied by 5.
    /// </summary>
    public void MakeEnemyGold()
    {
        EnemyGold.Init();

        
        EnemyGold.GValues[0] = 30;
        for (int i = 0; i < (int)PLAYER.DATA.MAX_QUEST_COUNT; i++)
        {
            if (Static.GetInstance.PlayerC.record.QuestLevels[i] > 0)
            {
                GreateValue gvalue = new GreateValue(Static.GetInstance.GetQuestManager().GetQuestRewardGold(i).grade, Static.GetInstance.GetQuestManager().GetQuestRewardGold(i).value);
                if (gvalue != null)
                {
                    if (QuestList[i].time > 60)
                    {
                        gvalue.value /= (QuestList[i].time / 60);
                    } 

                    if (gvalue.grade > ETC.GRATEVALUE_GRADE.A)
                    {
                        gvalue.value *= 5;
                        gvalue.grade -= 1;
                    }
                }
                
                EnemyGold.Add(gvalue);
            }
        }

        EnemyGold.ViewCheck();
    }

    /// <summary>
    /// Applies the butler-training factor and skips the multiplication when the factor is exactly
    /// 1.
    /// </summary>
    public GreateValue GetEnemyGold()
    {
        float adds = GetQuestLevelAddGoldPer();
        if (adds == 1)
            return EnemyGold.CurrentGValue;

        return EnemyGold.CurrentGValue * adds;
    }

    public float GetQuestLevelAddGoldPer()
    {
        int quest_level = Static.GetInstance.PlayerC.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.BUTLER_TRAINING];
        
        // The log is recomputed only when the BUTLER_TRAINING level changes, and the result is floored at
        // 1. For example, level 100 gives log base 2.5 of 100, about 5.03, minus 4 = 1.03.
        if(before_quest_level != quest_level)
        {
            quest_level_add = 1f;
            if (quest_level > 2)
            {
                // 2.5^5 is about 97.66, so levels up to 97 end at the floor of 1 and level 98
                // gives about 1.004.
                quest_level_add = Mathf.Log(quest_level, 2.5f) - 4;
            }

            before_quest_level = quest_level;
        }

        if (quest_level_add < 1)
            quest_level_add = 1;       

        return quest_level_add;
    }

    /// <summary>
    /// The ad reward and the two jewel gold offers are fixed multiples of the current per-enemy
    /// gold (5000, 20000 and 200000). They grow as quests are levelled, and the store shows and
    /// pays these same amounts.
    /// </summary>
    public GreateValue GetAdsGold()
    {
        return GetEnemyGold() * 5000f;
    }

    public GreateValue GetJewelGold1()
    {
        return GetEnemyGold() * 20000f;
    }

    public GreateValue GetJewelGold2()
    {
        return GetEnemyGold() * 200000f;
    }

    /// <summary>
    /// Rolls the QUEST_REWARD chance on every call. A success gives 2×, or 3× with the MANSOUR
    /// costume, times 1 plus the QUEST_REWARD_UP value as a percent; a value of 20 gives 2 × 1.2 =
    /// 2.4. Otherwise it returns 1, which callers treat as no change.
    /// </summary>
    public float SkillAddQuestReward()
    {
        if (Static.GetInstance.GetSkillManager().IsSkillRun(SKILL.TYPE.QUEST_REWARD))
        {
            float skill_value = 1f + Static.GetInstance.GetSkillManager().GetSkillValue(SKILL.TYPE.QUEST_REWARD_UP) * 0.01f;
            if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.MANSOUR))
                return 3f * skill_value;
            else
                return 2f * skill_value;
        }

        return 1f;
    }

    public void BurtlerQuestClear()
    {
        // The BUTLER_TRAINING growth value is used as the trigger chance for picking the best
        // quest.
        int skill = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.BUTLER_TRAINING);
        // Random.Range with int bounds excludes the upper bound, so the pick is uniform over
        // indexes 0 to QuestAcquireCount.
        int quest_index = UnityEngine.Random.Range(0, (Static.GetInstance.PlayerC.record.QuestAcquireCount + 1));

        // On success the highest acquired quest replaces the random pick, and a red label is shown
        // at the butler's position.
        if(Rand.RandCheck(skill))
        {
            Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.DAMAGE, "스킬발동", Static.GetInstance.GetFriendManager().BurtlerViewPos.position, Color.red);
            quest_index = Static.GetInstance.PlayerC.record.QuestAcquireCount;
        }

        // Pays one reward of the chosen quest at its current level, with the same reward-skill
        // roll as QuestReward.
        GreateValue gold = Static.GetInstance.GetQuestManager().GetQuestRewardGold(quest_index);
        float _skill = SkillAddQuestReward();
        if (_skill > 1f)
        {
            gold *= _skill;
        }

        Static.GetInstance.PlayerC.AddGold(gold, false);
        Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.GOLD, string.Format("+{0}", gold.ToString()), Static.GetInstance.GetFriendManager().BurtlerViewPos.position, Color.yellow);
        Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.COIN);
    }
}
