/// <summary>
/// Holds one costume's data: display text in two languages, sprite index, required stage, cost and
/// effect; GetName and GetScript ask the language manager on every call and return the English
/// field only for ENGLISH.
/// </summary>
public class CostumeInfo
{
    public string name;
    public string name_en;
    public string script;
    public string script_en;
    public int sprite_index; // 스프라이트 인덱스

    public int need_stage; //필요 스테이지

    // 재화 정보
    public int point_type;
    public int point;

    public int value_type; // 효과 타입
    public int value; // 효과 수치

    public CostumeInfo()
    {

    }
    public string GetName()
    {
        ETC.LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch (lang)
        {
            // Every other language, KOREAN included, gets the base field.
            default:
                return name;

            case ETC.LANGUAGE.ENGLISH:
                return name_en;
        }
    }

    public string GetScript()
    {
        ETC.LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        switch (lang)
        {
            default:
                return script;

            case ETC.LANGUAGE.ENGLISH:
                return script_en;
        }
    }
}
