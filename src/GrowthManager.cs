/*
 * Loads the growth upgrade table from the GROWTH JSON data and turns each entry's base figures
 * plus the player's GrowthLevels into upgrade cost, accumulated effect value and required stage.
 * UpgradeGrowth checks level_max and the stage gate, then charges points or jewels depending on
 * point_type, then raises the level and rebuilds player stats. Other managers read GetGrowthValue
 * as their chance or bonus inputs.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GrowthInfo
{
    public string   name;
    public string   name_en;
    public string   script;
    public string   script_en;
    public int        point_type;
    public int        point;
    public int        level_addpoint;
    public int        point_difflevel;
    public int        level_max;
    public int        level_value;
    public int        level_50value;
    public int        need_stage;
    public int        level_stage;

    /// <summary>
    /// Any language other than Korean or English falls back to the Korean text.
    /// </summary>
    public string GetName()
    {
        ETC.LANGUAGE eType = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch (eType) {
            case ETC.LANGUAGE.KOREAN:
                    return name;
            case ETC.LANGUAGE.ENGLISH:
                    return name_en;
        }

        return name;
    }

    public string GetScript()
    {
        ETC.LANGUAGE eType = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch (eType) {
            case ETC.LANGUAGE.KOREAN:
                    return script;
            case ETC.LANGUAGE.ENGLISH:
                    return script_en;
        }

        return script;
    } 
}

public class GrowthManager : MonoBehaviour
{
    public Dictionary<PLAYER.GROWTH_TYPE, GrowthInfo> GrowthContainer = new Dictionary<PLAYER.GROWTH_TYPE, GrowthInfo>();

    public void Parser()
    {
        JSONArray Datas = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.GROWTH).GetSubName("GROWTHDATA");
        for(int i = 0; i < Datas.Count; i ++)
        {
            GrowthInfo Info = new GrowthInfo();

            // The key is the row's position in the array rather than a field, so the JSON rows
            // must appear in GROWTH_TYPE ordinal order.
            PLAYER.GROWTH_TYPE eType    = (PLAYER.GROWTH_TYPE)(i);
            Info.name                   = Datas[i]["NAME"].Value;
            Info.name_en                   = Datas[i]["NAME_EN"].Value;
            Info.script                   = Datas[i]["SCRIPT"].Value;
            Info.script_en                   = Datas[i]["SCRIPT_EN"].Value;
            Info.point_type                   = Datas[i]["POINT_TYPE"].AsInt;
            Info.point                   = Datas[i]["POINT"].AsInt;
            Info.level_addpoint          = Datas[i]["LEVEL_ADDPOINT"].AsInt;
            Info.point_difflevel          = Datas[i]["POINT_DIFFLEVEL"].AsInt;
            Info.level_max               = Datas[i]["LEVEL_MAX"].AsInt;
            Info.level_value             = Datas[i]["LEVEL_VALUE"].AsInt;
            Info.level_50value             = Datas[i]["LEVEL_50VALUE"].AsInt;
            Info.need_stage             = Datas[i]["NEED_STAGE"].AsInt;
            Info.level_stage             = Datas[i]["LEVEL_STAGE"].AsInt;

            GrowthContainer.Add(eType, Info);
        }
    }

    public string GetGrowthName(PLAYER.GROWTH_TYPE type)
    {
        if(true == GrowthContainer.ContainsKey(type))
        {
            return GrowthContainer[type].GetName();
        }

        return string.Empty;
    }

    public string GetGrowthScript(PLAYER.GROWTH_TYPE type)
    {
        if(true == GrowthContainer.ContainsKey(type))
        {
            return GrowthContainer[type].GetScript();
        }

        return string.Empty;
    }

    public int GetGrowthPointType(PLAYER.GROWTH_TYPE gtype)
    {
        if(true == GrowthContainer.ContainsKey(gtype))
        {
            return GrowthContainer[gtype].point_type;
        }

        return 0;
    }

    public int GetGrowthPoint(PLAYER.GROWTH_TYPE gtype)
    {
        if(true == GrowthContainer.ContainsKey(gtype))
        {
            return GetGrowthPoint(gtype, Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype]);
        }

        return 99999;
    }

    /// <summary>
    /// The cost rises by level_addpoint once every point_difflevel levels, using integer division.
    /// With point 10, addpoint 5 and difflevel 10, levels 1–10 cost 10, level 11 costs 15 and level
    /// 25 costs 20. A point_difflevel of 0 throws DivideByZeroException.
    /// </summary>
    public int GetGrowthPoint(PLAYER.GROWTH_TYPE gtype, int growth_level)
    {
        if(true == GrowthContainer.ContainsKey(gtype))
        {
            int basic          = GrowthContainer[gtype].point;
            int addPoint          = GrowthContainer[gtype].level_addpoint;
            int diffLv          = GrowthContainer[gtype].point_difflevel;

            int diff_point_sum = (growth_level-1) / diffLv; 
            if(1 > diff_point_sum)
            {
                return basic;
            }

            basic                 += addPoint *  diff_point_sum;

            return basic;
        }

        return 99999;
    }

    public string GetStrGrowthPoint(PLAYER.GROWTH_TYPE gtype)
    {
        int Level            = Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype];
        if(GrowthContainer[gtype].level_max <= Level)
        {
            return ("MAX");
        }

        return (GetGrowthPoint(gtype).ToString());
    }

    /// <summary>
    /// Adds up the costs of the next 10 levels, starting at the current level and stopping at
    /// level_max; upcount reports how many levels were counted. At Level 95 with max 100, five
    /// costs are added and upcount is 5.
    /// </summary>
    public string GetStr10GrowthPoint(PLAYER.GROWTH_TYPE gtype, out int upcount)
    {
        upcount = 0;

        int Level            = Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype];
        if(GrowthContainer[gtype].level_max <= Level)
        {
            return ("MAX");
        }

        int pointSum    = 0;
        for(int i = Level; i < Level + 10; i++)
        {
            if(GrowthContainer[gtype].level_max <= i)
            {
                break;
            }

            pointSum        += GetGrowthPoint(gtype,i);
            upcount ++;
        }
        
        return (pointSum.ToString());
    }

    /// <summary>
    /// Adds levelValue for every level gained, and the per-level step grows by level50Value after
    /// each block of 25 levels. With levelValue 2, level50Value 1 and Level 30, the first 25 levels
    /// add 50 and the next 5 add 15, for 65.
    /// </summary>
    public int GetGrowthValue(PLAYER.GROWTH_TYPE gtype)
    {
        if(true == GrowthContainer.ContainsKey(gtype))
        {
            int levelValue          = GrowthContainer[gtype].level_value;
            int level50Value          = GrowthContainer[gtype].level_50value;

            int Level           = Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype];
            if(Level <= 0)
            {
                return 0;
            }

            int sum = 0;

            for(int i = 0; i < Level; i ++)
            {
                sum +=  levelValue + level50Value * (i / 25);
            }

            return sum;
        }
        
        return  0;
    }

    public string GetStrGrowthLevel(PLAYER.GROWTH_TYPE gtype)
    {
        if(false == GrowthContainer.ContainsKey(gtype))
        {
            return string.Empty;
        }

        int Level            = Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype];
        if(GrowthContainer[gtype].level_max <= Level)
        {
            return ("MAX");
        }

        return (Level.ToString());
    }

    /// <summary>
    /// The stage requirement is need_stage + level_stage × Level. With need 10, level_stage 5 and
    /// Level 3, it is 25. A maxed entry returns 0.
    /// </summary>
    public int GetNeedStage(PLAYER.GROWTH_TYPE gtype)
    {
        if(true == GrowthContainer.ContainsKey(gtype))
        {
            int base_need_stage          = GrowthContainer[gtype].need_stage;
            int level_need_stage          = GrowthContainer[gtype].level_stage;

            int Level           = Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype];
            int result          = base_need_stage;

            if(Level >= GrowthContainer[gtype].level_max)
            {
                return 0;
            }

            if(Level >= 1)
            {
                result +=  (level_need_stage * Level );
            }

            return result;
        }
        
        return 0;
    }

    public bool IsUpgrade(PLAYER.GROWTH_TYPE gtype)
    {
        if(false == GrowthContainer.ContainsKey(gtype))
        {
            return false;
        }

        int Level           = Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype];
        if(GrowthContainer[gtype].level_max <= Level)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The steps run in a fixed order: the level cap, the stage gate against the MAX_STAGE record,
    /// then payment. The level rises and MakeStat runs only after a successful payment.
    /// </summary>
    public bool UpgradeGrowth(PLAYER.GROWTH_TYPE gtype)
    {
        if(false == IsUpgrade(gtype)){
            return false;
        }

        int neednum     = GetGrowthPoint(gtype);
        int point_type  = GetGrowthPointType(gtype);

        bool bSuccess = false;
        
        int stage = GetNeedStage(gtype);
        if(stage > Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE))
        {
            return false;
        }

        // point_type 1 pays with points and 2 pays with jewels. Any other value never succeeds, so
        // the growth cannot be bought.
        switch (point_type)
        {
        case 1:
            if(true == Static.GetInstance.PlayerC.DelPoint(neednum))
            {
                bSuccess = true;
            }
            break;
        case 2:
            if(true == Static.GetInstance.PlayerC.DelJewel(neednum))
            {
                bSuccess = true;
            }
            break;
        }

        if(bSuccess == true)
        {
            Static.GetInstance.PlayerC.record.GrowthLevels[(int)gtype]++;
            //update stat
            Static.GetInstance.PlayerC.MakeStat();
        }

        return bSuccess;
    }
}
