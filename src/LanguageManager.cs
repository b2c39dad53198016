/*
 * Stores the current language and writes it into the player record as an int. It then has each UI
 * panel reload its data before the shared UI text is refreshed, so one call switches every screen
 * to the new language.
 */
using UnityEngine;
public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Public field, so it can be set from the Unity inspector; the getters read it directly, and
    /// LanguageChange is the only method here that also updates the record and the UI.
    /// </summary>
    public ETC.LANGUAGE CurrentLaguage;

    public ETC.LANGUAGE GetCurrentLanguage()
    {
        return CurrentLaguage;
    }

    /// <summary>
    /// Other managers use this to choose between Korean and English message text.
    /// </summary>
    public bool IsLang(ETC.LANGUAGE lang)
    {
        return lang == CurrentLaguage;
    }

    public void LanguageChange(ETC.LANGUAGE lang)
    {
        CurrentLaguage = lang;
        Static.GetInstance.PlayerC.record.Language = (int)lang;

        switch (CurrentLaguage)
        {
            case ETC.LANGUAGE.ENGLISH:
                break;
            case ETC.LANGUAGE.KOREAN:
                break;
        }

        // 성장보정치 변경
        Static.GetInstance.GetUIManager().GetGrowthUI().SetData();

        //친구
        Static.GetInstance.GetUIManager().GetFriendUI().SetData();

        //일일퀘스트
        Static.GetInstance.GetUIManager().GetQuestUI().SetData();

        //광석
        Static.GetInstance.GetUIManager().GetWeaponUI().SetData();

        //상점
        Static.GetInstance.GetUIManager().GetStoreUI().SetData();

        //이벤트
        Static.GetInstance.GetUIManager().GetEventUI().SetData();

        //던전
        Static.GetInstance.GetUIManager().GetDungeonUI().SetData();

        //스킬
        Static.GetInstance.GetUIManager().GetSkillUI().SetData();

        //코스츔
        Static.GetInstance.GetUIManager().GetCostumeUI().SetData();

        //부활
        Static.GetInstance.GetUIManager().GetReviveUI().SetData();

        //능력치
        Static.GetInstance.GetUIManager().GetStatUI().SetData();

        //랭킹
        Static.GetInstance.GetUIManager().GetRankingUI().SetData();


        //텍스트
        Static.GetInstance.GetUIManager().SetUIText();

    }
}
