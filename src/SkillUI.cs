/*
 * Builds and refreshes the skill list panel. SetUI collects the panel's images, texts and buttons
 * into per-kind lists of SkillUIInfoCon in hierarchy order, so element n of each list is treated
 * as the row for skill type n. SetData then fills the fixed parts (icon, name, description) and
 * ShowData the changing ones (level, stat, price, required stage). Every index is checked against
 * the collected list's count, so a skill with no matching row is skipped. Upgrade buttons call the
 * skill manager and, on success, refresh through ShowData and recompute player stats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SKILL;
using UnityEngine.UI;

/// <summary>
/// Parallel lists, one entry per skill row, filled in child order by SkillUI.SetUI.
/// </summary>
public class SkillUIInfoCon
{
    public List<Image> skill_img = new List<Image>();

    public List<Text> skill_name = new List<Text>(); 
    public List<Text> skill_level = new List<Text>();
    public List<Text> skill_Stage = new List<Text>();
    public List<Text> skill_stat = new List<Text>();
    public List<Text> skill_explain = new List<Text>();
    public List<Text> skill_price= new List<Text>();

    public List<Button> skill_upgradebutton = new List<Button>();
    public List<GameObject> skill_obj = new List<GameObject>();
}

/******************************************************//**
 * @brief		스킬 UI Class. 이하 설명 생략
**********************************************************/
public class SkillUI : MonoBehaviour 
{
	public GameObject SkillPanel;
    public RectTransform ListRect;

    /// <summary>
    /// Anchored Y position that SetListPos resets the list to.
    /// </summary>
    static float START_Y_POS =  -510f;

    SkillUIInfoCon SkillInfoCon = new SkillUIInfoCon();

	public void SetUI()
	{
		// includeInactive is true, so rows on hidden objects are collected as well.
		Image[] Images =SkillPanel.GetComponentsInChildren<Image>(true);

		foreach (Image FindObject in Images)
		{
			switch (FindObject.name)
			{
                case "SkillImg":
                    SkillInfoCon.skill_img.Add(FindObject);
                    break;
                // The line object collected here is what ActiveLine shows and hides.
                case "SkillLine":
                        SkillInfoCon.skill_obj.Add(FindObject.gameObject);
                    break;
                default:
					break;
			}
		}

        Text[] Texts = SkillPanel.GetComponentsInChildren<Text>(true);
        foreach (Text FindObject in Texts)
        {
            switch (FindObject.name)
            {
                case "SkillName":
                    SkillInfoCon.skill_name.Add(FindObject);
                    break;
                case "SkillAbility":
                    SkillInfoCon.skill_explain.Add(FindObject);
                    break;
                case "SkillStat":
                    SkillInfoCon.skill_stat.Add(FindObject);
                    break;
                case "SkillLevel":
                    SkillInfoCon.skill_level.Add(FindObject);
                    break;
                case "SkillStage":
                    SkillInfoCon.skill_Stage.Add(FindObject);
                    break;
                    
                case "UpgradePointText":
                    SkillInfoCon.skill_price.Add(FindObject);
                    break;
                default:
                    break;
            }
        }

        Button[] ButtonList = SkillPanel.GetComponentsInChildren<Button>(true);

        // Counts only SkillButton matches, so the nth such button maps to skill type n whatever
        // other buttons sit in the panel.
        int index = 0;
		foreach (Button FindObject in ButtonList)
		{
			switch (FindObject.name)
			{
                case "SkillButton":
                        SkillInfoCon.skill_upgradebutton.Add(FindObject);
                        // Copied into a fresh local each time so every lambda captures its own
                        // value; capturing index directly would give all buttons its final value.
                        int SkillIndex = index;
                        FindObject.onClick.AddListener(() =>
                        {
                            // The bool from UpgradeSkill decides everything here: a failed upgrade
                            // changes no text, stats or sound.
                            if(Static.GetInstance.GetSkillManager().UpgradeSkill((SKILL.TYPE)SkillIndex))
                            {
                                ShowData();
                                Static.GetInstance.PlayerC.MakeStat();
                                Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
                            }
                        });

                        index++;
					break;
                default:
					break;
			}
		}

	}

	public void SetData()
	{
        List<SkillInfo> info = Static.GetInstance.GetSkillManager().SkillInfoList;
        for (int i = 0; i < info.Count; i++)
        {
            // The skill type is taken from the list position, so SkillInfoList order must match
            // the SKILL.TYPE enum.
            SKILL.TYPE type = (SKILL.TYPE)i;

            if (i < SkillInfoCon.skill_img.Count)
            {
                Sprite Img = Static.GetInstance.GetDataManager().GetSkillImgs(i);
                // A null sprite leaves whatever icon the image already had.
                if(null !=Img)
                {
                    SkillInfoCon.skill_img[i].sprite = Img;
                }
            }

            if (i < SkillInfoCon.skill_name.Count)
            {
                SkillInfoCon.skill_name[i].text = Static.GetInstance.GetSkillManager().GetSkillName(type);
            }
            if (i < SkillInfoCon.skill_explain.Count)
            {
                SkillInfoCon.skill_explain[i].text = Static.GetInstance.GetSkillManager().GetSkillExplain(type);
            }
        }

	}


    public void SetListPos()
    {
        ListRect.anchoredPosition = Vector2.up * START_Y_POS;
    }


    public void ShowData()
    {
        List<SkillInfo> info = Static.GetInstance.GetSkillManager().SkillInfoList;
        for (int i = 0; i < info.Count; i++)
        {
            SKILL.TYPE type = (SKILL.TYPE)i;

            int SkillLevel = Static.GetInstance.PlayerC.record.SkillLevels[(int)type];


            if (i < SkillInfoCon.skill_name.Count)
            {
                // Skills at level 0 are greyed out; any learned level shows white.
                if (SkillLevel > 0)
                {
                    SkillInfoCon.skill_name[i].color = Color.white;
                }
                else
                {
                    SkillInfoCon.skill_name[i].color = Color.gray;
                }
            }
            if(i < SkillInfoCon.skill_level.Count)
            {
                
                SkillInfoCon.skill_level[i].text 
                    = Static.GetInstance.GetSkillManager().GetStrSkillLevel(type);
            }

            if(i < SkillInfoCon.skill_stat.Count)
            {
                // COWARD shows its value behind a "maximum" label, five types show the raw value
                // string, and every other type shows the percentage string.
                switch (type)
                {
                    case SKILL.TYPE.COWARD:
                        SkillInfoCon.skill_stat[i].text 
                            = string.Format("최대 {0}",Static.GetInstance.GetSkillManager().GetStrSkillValue(type));
                        break;
                    case SKILL.TYPE.CRITICAL:
                    case SKILL.TYPE.COPY_CHAR:
                    case SKILL.TYPE.CRITICAL_2:
                    case SKILL.TYPE.CRITICAL_3:
                    case SKILL.TYPE.QUEST_REWARD_UP:
                        SkillInfoCon.skill_stat[i].text = Static.GetInstance.GetSkillManager().GetStrSkillValue(type);
                        break;
                    default:
                        SkillInfoCon.skill_stat[i].text = Static.GetInstance.GetSkillManager().GetStrSkillPer(type);
                        break;
                }
            }

            if(i < SkillInfoCon.skill_price.Count)
            {
                SkillInfoCon.skill_price[i].text =Static.GetInstance.GetSkillManager().GetStrSkillPoint(type);
            }

            if(i < SkillInfoCon.skill_Stage.Count)
            {
                int Stage = Static.GetInstance.GetSkillManager().GetNeedStage(type);

                // A required stage of zero or less leaves this row's stage text and colour as they
                // were.
                if(Stage> 0)
                {
                    SkillInfoCon.skill_Stage[i].text = string.Format("{0}{1}",Stage, Static.GetInstance.GetTextManager().GetText(28));

                    // Red means the requirement is above the best stage ever reached (the
                    // MAX_STAGE record), not the current stage.
                    if(Stage > Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE))
                    {
                        SkillInfoCon.skill_Stage[i].color = Color.red;
                    }
                    else
                    {
                        SkillInfoCon.skill_Stage[i].color = Color.white;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Coroutine that shows or hides every skill line in batches of eight, pausing 0.25 s after
    /// each full batch; e.g. 20 lines gives 8, wait, 8, wait, 4. It must be started with
    /// StartCoroutine, otherwise nothing runs.
    /// </summary>
    public IEnumerator ActiveLine(bool bRet)
    {
        int SkillCount = SkillInfoCon.skill_obj.Count;

        int RunIndex = 0;
        for(int i =0; i < SkillCount; i++)
        {
            SkillInfoCon.skill_obj[i].SetActive(bRet);

            RunIndex++;
            // RunIndex reaches 8 after the eighth line, so the wait falls after every eighth line
            // and the counter restarts.
            if(RunIndex > 7)
            {
                yield return new WaitForSeconds(0.25f);
                RunIndex = 0;
            }
        }
    }
}
