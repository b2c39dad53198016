/*
 * Data holders for quests. QuestInfo carries one quest's names, cycle time and gold values, and
 * GetName picks the English or default name from the current language. QuestLevelGold maps a quest
 * level to a gold amount.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class QuestInfo {
    public string name;
    public string name_en;
    /// <summary>
    /// Cycle length in seconds; GetQuestTime splits it by 3600 and 60.
    /// </summary>
    public int    time;
    public GreateValue level_gold;
    public GreateValue buy_gold;         // 구입시 가격
    public GreateValue reward_gold;      // 보상 가격
    public int    need_level;   // 필요 레벨

    public QuestInfo() {
    }

    public string GetName() {
        ETC.LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        if( lang == ETC.LANGUAGE.ENGLISH ) {
            return name_en;
        }

        return name;
    }
}


public class QuestLevelGold {
    public Dictionary<int, GreateValue> GoldContainer;
    
    public QuestLevelGold() {
        GoldContainer = new Dictionary<int, GreateValue>();
    }
}
