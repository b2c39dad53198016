/*
 * Holds one skill's localized name and description together with its numeric figures: type, value,
 * per, need_stage and point, each with a matching per-level field. GetName and GetExplain choose
 * the text for the current language.
 */
using UnityEngine;
using SimpleJSON;

public class SkillInfo
{
    public string   name;
    public string   name_en;
    public string   explain;
    public string   explain_en;
    public int        type;
    public int        value;
    public int        level_value;
    public int        per;
    public int        level_per;
    public int        need_stage;
    public int        level_stage;
    public int        point;
    public int        level_point;

    /// <summary>
    /// Any language other than Korean or English falls back to the Korean field.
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

    public string GetExplain()
    {
        ETC.LANGUAGE eType = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch (eType) {
            case ETC.LANGUAGE.KOREAN:
                    return explain;
            case ETC.LANGUAGE.ENGLISH:
                    return explain_en;

        }

        return explain;
    }
    
}
