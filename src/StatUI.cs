/*
 * Fills the statistics panel. SetUI gathers label and value texts by name, SetData writes the
 * fixed labels from the text manager, and ShowData formats each value from the player record,
 * player info and the friend and costume managers. Value texts are matched to stats by position,
 * cast to UI.STAT_TEXT, so child order must follow the enum, and a position with no case is left
 * unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/******************************************************//**
 * @brief		통계창 UI Class. 이하 설명 생략
**********************************************************/
public class StatUI : MonoBehaviour 
{
	public GameObject StatPanel;

	/// <summary>
	/// Label texts indexed by UI.STAT_TEXT; SetData needs at least STAT_TEXT.MAX of them.
	/// </summary>
	List<Text> StatStaticTexts = new List<Text>();
    List<Text> StatTexts = new List<Text>();

	public void SetUI()
	{
		// includeInactive is true, so texts on hidden children are collected too.
		Text[] TextList = StatPanel.GetComponentsInChildren<Text>(true);
		
		foreach (Text FindObject in TextList)
		{
			switch (FindObject.name)
			{
	         	case "DynamicText":
					this.StatTexts.Add(FindObject);
					break;
				case "StatStaticText":
					this.StatStaticTexts.Add(FindObject);
					break;
				default:
					break;
			}
		}
	}

    public void SetData()
	{
		for (int i = 0; i < (int)UI.STAT_TEXT.MAX; ++i)
		{
			// Labels use consecutive text ids: stat i takes id i + 33.
			StatStaticTexts[i].text = Static.GetInstance.GetTextManager().GetText(i + 33);
		}	
	}

	public void ShowData()
	{
		for (int i = 0; i < this.StatTexts.Count; ++i)
        {
            string strData = "";

			switch((UI.STAT_TEXT)i)
			{
				//플레이타임.
				case UI.STAT_TEXT.PLAY_TIME:
					int Time = Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.PLAYTIME);
					// Play time is stored in seconds; e.g. 3725 gives 1 h, 2 min, 5 s, shown as
					// 01:02:05. Hours are not wrapped at 24.
					int Hour = Time / 3600;
					int Min = (Time % 3600) / 60;
					int Sec = Time % 60;
					
					StatTexts[i].text = string.Format("{0:00}:{1:00}:{2:00}", Hour, Min, Sec);
					break;
				//최고 스테이지.
				case UI.STAT_TEXT.MAX_STAGE:
					strData = Static.GetInstance.PlayerC.record.RecordDatas[(int)PLAYER.RECORD.MAX_STAGE].ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;
				//첫 스테이지 클리어까지 가장 높은 공격력.			
				case UI.STAT_TEXT.ATTACK:
					strData = Static.GetInstance.PlayerC.record.BestAttack.ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;
				//환생 횟수.
				case UI.STAT_TEXT.RIVIVE_COUNT:
					strData = Static.GetInstance.PlayerC.record.RecordDatas[(int)PLAYER.RECORD.REVIVE_COUNT].ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;
		
				//누적 스테이지.
				case UI.STAT_TEXT.ACCUM_STAGE:
					strData = Static.GetInstance.PlayerC.record.RecordDatas[(int)PLAYER.RECORD.ACCUM_STAGE].ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;

                case UI.STAT_TEXT.ACCUM_POINT:
					// Accumulated points come from RecordPoint, the field StartUI fills from the
					// ACCUM_POINT record, rather than from RecordDatas.
					strData = Static.GetInstance.PlayerC.record.RecordPoint.ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;
                case UI.STAT_TEXT.ACCUM_GOLD:
					strData = Static.GetInstance.PlayerC.record.RecordGold.ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;
				case UI.STAT_TEXT.ACCUM_JEWEL:
					strData = Static.GetInstance.PlayerC.record.RecordDatas[(int)PLAYER.RECORD.ACCUM_JEWEL].ToString();
					StatTexts[i].text = string.Format("{0}", strData);
					break;
                case UI.STAT_TEXT.CRITICAL_PER:
                    // CriticalPer is kept in tenths of a percent: 155 shows as 15.5%.
                    strData = string.Format("{0:F1}%", Static.GetInstance.PlayerC.info.CriticalPer * 0.1f);
                    StatTexts[i].text = string.Format("{0}", strData);
                    break;
                
                case UI.STAT_TEXT.CRITICAL_ATTACK:
					// Each multiplier starts at 1, so an inactive buff or missing costume leaves
					// the product unchanged.
					float ScrollAdd = 1f;
					if ( Static.GetInstance.PlayerC.IsBuff(PLAYER.BUFF.ATTACK_BUFF) )
					{
						ScrollAdd = Static.GetInstance.PlayerC.GetAttackBuffValue();
					}

                    float Weaponadd = 1f;
                    if(Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.ARCHERY))
                    {
                        Weaponadd = 1.3f;
                    }
                    
                    float CriticalAdd = Static.GetInstance.PlayerC.GetCriticalSkillAdd();
                    
					// e.g. attack 100, critical add 2, archery costume on, no buff: 100 × 2 × 1.3
					// × 1 = 260, shown as 260.0.
					strData = string.Format("{0:F1}", Static.GetInstance.PlayerC.record.Attack.CurrentGValue * (CriticalAdd * Weaponadd * ScrollAdd));
                    StatTexts[i].text = string.Format("{0}", strData);
                    break;
                case UI.STAT_TEXT.MONK_ATTACK:
                    float MonkAdd = Static.GetInstance.GetFriendManager().GetMonkAttackPer(false);
                    float MiracleMonkAdd = Static.GetInstance.GetFriendManager().GetMonkAttackPer(true);
                    
                    // Two lines: attack times the normal multiplier, then a line in the red text
                    // colour labelled with text 45 showing attack times the miracle multiplier.
                    strData = string.Format("{0} <color={2}>\n[{3}] {1}</color>", 
                        (Static.GetInstance.PlayerC.record.Attack.CurrentGValue * MonkAdd).ToString(), 
                        (Static.GetInstance.PlayerC.record.Attack.CurrentGValue * MiracleMonkAdd).ToString(),
                        Static.GetInstance.GetDataManager().text_red,
                        Static.GetInstance.GetTextManager().GetText(45));

                    StatTexts[i].text = string.Format("{0}", strData);
                    break;

                // Same layout as the monk entry, using the magic attack multipliers.
                case UI.STAT_TEXT.MAGIC_ATTACK:
                    float MageNormalAdd = Static.GetInstance.GetFriendManager().GetMagicAttackPer(false);
                    float MageMiracleAdd = Static.GetInstance.GetFriendManager().GetMagicAttackPer(true);

                    strData = string.Format("{0} <color={2}>\n[{3}] {1}</color>", 
                        (Static.GetInstance.PlayerC.record.Attack.CurrentGValue * MageNormalAdd).ToString(), 
                        (Static.GetInstance.PlayerC.record.Attack.CurrentGValue * MageMiracleAdd).ToString(),
                        Static.GetInstance.GetDataManager().text_red,
                        Static.GetInstance.GetTextManager().GetText(45));

                    StatTexts[i].text = string.Format("{0}", strData);
                    break;
			}
		}	
	}

}
