/*
 * Loads the player skill definitions from the skill JSON into a list whose positions match
 * SKILL.TYPE values. For each skill it derives the trigger chance, effect value, upgrade point
 * cost and required stage from the player's recorded skill level, each as a base amount plus a
 * per-level step. UpgradeSkill gates on the level cap and the reached stage, then spends points.
 * After that it raises the level and asks the player to refresh attack and skill points. Parser
 * must run before any getter.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class SkillManager : MonoBehaviour {
    /// <summary>
    /// Level cap shared by IsUpgrade and the level and point display strings.
    /// </summary>
    public static int SKILL_MAX_LEVEL = 10;

    public List<SkillInfo> SkillInfoList = new List<SkillInfo>();

    public SkillManager() {
    }

    public void Parser() {

        JSONArray array = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.SKILL).GetSubName("PLAYERSKILL");
        // Row i becomes the entry for SKILL.TYPE i, so the JSON order must follow the enum.
        for(int i=0; i<array.Count; ++i) {
            SkillInfo info = new SkillInfo();

            info.name = array[i]["NAME"].Value;
            info.name_en = array[i]["NAME_EN"].Value;
            info.explain = array[i]["EXPLAIN"].Value;
            info.explain_en = array[i]["EXPLAIN_EN"].Value;

            info.type = array[i]["TYPE"].AsInt;
            info.per = array[i]["PER"].AsInt;
            info.level_per = array[i]["LEVEL_PER"].AsInt;

            info.value = array[i]["VALUE"].AsInt;
            info.level_value = array[i]["LEVEL_VALUE"].AsInt;

            info.need_stage = array[i]["NEED_STAGE"].AsInt;
            info.level_stage = array[i]["LEVEL_STAGE"].AsInt;

            info.point = array[i]["POINT"].AsInt;
            info.level_point = array[i]["LEVEL_ADDPOINT"].AsInt;


            SkillInfoList.Add( info );
        }
    }

    public string GetSkillName(SKILL.TYPE stype) {
        int itype = (int)stype;
        if(itype >= SkillInfoList.Count) return string.Empty;

        return SkillInfoList[itype].GetName();
    }
    public string GetSkillExplain(SKILL.TYPE stype) {
        int itype = (int)stype;
        if( itype >= SkillInfoList.Count ) return string.Empty;

        return SkillInfoList[itype].GetExplain();        
    }

    // 확률 발동 스킬
    public bool IsSkillRun(SKILL.TYPE stype) {
        // Rolls anew on every call, so two calls in the same frame can disagree.
        return Rand.RandCheck(GetSkillPer(stype));
    }
    /// <summary>
    /// Level 0 gives 0, and level n gives per + level_per × (n − 1). With per 50, level_per 10 and
    /// level 4 the result is 80. GetStrSkillPer shows that as 8.0%, so the unit is tenths of a
    /// percent.
    /// </summary>
    public int GetSkillPer(SKILL.TYPE stype) {
        int itype = (int)stype;
        if (itype >= SkillInfoList.Count) return 0;

        int level = Static.GetInstance.PlayerC.record.SkillLevels[itype];
        if( level <= 0 ) return 0;

        int per = SkillInfoList[itype].per;
        if( level >= 2 ) {
            per += SkillInfoList[itype].level_per*(level-1);
        }

        return per;
    }
    public string GetStrSkillPer(SKILL.TYPE stype) {
        int per = GetSkillPer( stype );
        if( per <= 0 ) return string.Empty;

        if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN)) {
            return string.Format( "{0:F1}% 확률로 발동", per/10.0f );
        }
        else {
            return string.Format( "Run with a {0:F1}% chance", per/10.0f );
        }
    }

    // 스킬 수치
    public int GetSkillValue(SKILL.TYPE stype) {
        int itype = (int)stype;
        if( itype >= SkillInfoList.Count ) return 0;

        int level = Static.GetInstance.PlayerC.record.SkillLevels[itype];
        if( level <= 0 ) return 0;

        int value = SkillInfoList[itype].value;
        if( level >= 2 ) {
            value += SkillInfoList[itype].level_value*(level-1);
        }

        return value;
    }
    // 치명 데미지 추가까지 
    public float GetSkillCriticalAddValue() {
        // Sums the three critical skills as a fraction: values 30, 20 and 0 give 0.5.
        return (GetSkillValue(SKILL.TYPE.CRITICAL)+GetSkillValue(SKILL.TYPE.CRITICAL_2)+GetSkillValue(SKILL.TYPE.CRITICAL_3))*0.01f;
    }
    public string GetStrSkillValue(SKILL.TYPE stype) {
        int value = GetSkillValue(stype);
        if( value <= 0 ) return string.Empty;


        
        // The value is shown as a percent directly, whereas the chance is divided by 10 first.
        return string.Format( "{0:F1}% {1}", (float)value, Static.GetInstance.GetTextManager().GetText(29));
    }

    // 스킬 레벨
    public string GetStrSkillLevel(SKILL.TYPE stype) {
        int itype = (int)stype;
        if( itype >= SkillInfoList.Count ) return string.Empty;

        int level = Static.GetInstance.PlayerC.record.SkillLevels[itype];
        if(level >= SKILL_MAX_LEVEL) return "Lv Max";
        
        return string.Format("Lv {0}", level);
    }

    // 스킬 업그레이드 포인트
    public int GetSkillPoint(SKILL.TYPE stype) {
        int itype = (int)stype;
        if (itype >= SkillInfoList.Count) return 0;

        int point = SkillInfoList[itype].point;
        int level_point = SkillInfoList[itype].level_point;


        int level = Static.GetInstance.PlayerC.record.SkillLevels[itype];
        if(level < 1) return point;

        return point+level_point*level;
    }
    public string GetStrSkillPoint(SKILL.TYPE stype) {
        // Reads SkillLevels before any check against the skill list.
        int level = Static.GetInstance.PlayerC.record.SkillLevels[(int)stype];
        if(level >= SKILL_MAX_LEVEL) return "Max";

        return GetSkillPoint(stype).ToString();
    }

    // 스킬 업그레이드 스테이지
    public int GetNeedStage(SKILL.TYPE stype) {
        int itype = (int)stype;
        if (itype >= SkillInfoList.Count) return 0;

        int stage = SkillInfoList[itype].need_stage;
        int level_stage = SkillInfoList[itype].level_stage;


        int level = Static.GetInstance.PlayerC.record.SkillLevels[itype];
        if(level < 1) return stage;

        return stage+level_stage*level;       
    }

    // 스킬 업그레이드
    public bool IsUpgrade(SKILL.TYPE stype) {
        int itype = (int)stype;
        if( itype >= SkillInfoList.Count  ) return false;

        int level = Static.GetInstance.PlayerC.record.SkillLevels[itype];
        if (level >= SKILL_MAX_LEVEL) return false;

        return true;
    }
    public bool UpgradeSkill(SKILL.TYPE stype) {
        if( !IsUpgrade(stype) ) return false;
        
        int itype = (int)stype;


        int need_stage = GetNeedStage(stype);
        // Compared against the MAX_STAGE record; on failure a message box reports the needed stage
        // and no points are spent.
        if( need_stage > Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE) ) {
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format( "해당 능력을 업그레이드 하려면 {0}스테이지에 도달 해야 합니다.", need_stage) );
            return false;
        }

     
        int point = GetSkillPoint(stype);
        // Points are spent before the level changes. When DelPoint fails, nothing else happens.
        if( Static.GetInstance.PlayerC.DelPoint(point) ) {

            // 플레이어 복사 스킬 업
            if( stype == SKILL.TYPE.COPY_CHAR ) {
                // Checked before the increment, so the copy character is activated and started
                // only on the first purchase, going from level 0 to 1.
                if( Static.GetInstance.PlayerC.record.SkillLevels[itype] == 0 ) {
                    Static.GetInstance.PlayerCopy.gameObject.SetActive( true );
                    Static.GetInstance.PlayerCopy.StartThread();
                }
            }

            Static.GetInstance.PlayerC.record.SkillLevels[itype]++;

            // Attack and skill points are recomputed after the level change, so they read the new
            // level.
            Static.GetInstance.PlayerC.SetAttack();
            Static.GetInstance.PlayerC.MakeSkillPoint();

            return true;

        }


        return false;
    }
}
