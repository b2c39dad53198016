/*
 * Drives the quest list panel: SetUI scans the panel once for named widgets and stores them in
 * parallel lists, where position i stands for quest i. SetUI also wires each quest button to level
 * its quest up. SetData fills names, images and requirement texts, while ShowQuestInfo,
 * ShowGoldData and ShowQuestBar refresh per-quest values from the quest manager and the player
 * record. SetUI has to run before the other methods, because they only touch widgets it has
 * collected. BeforeQuestLevel caches the last level drawn for each quest, so level-dependent texts
 * are rewritten only when that level changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Holds parallel widget lists that QuestUI.SetUI fills in the order the panel hierarchy yields
/// them, so entry i of every list belongs to the same quest line only while each line carries one
/// child of each name.
/// </summary>
public class QuestUIInfoCon
{
    public List<Image>              quest_img               = new List<Image>();
    public List<Text>               quest_name              = new List<Text>();
    public List<Text>               quest_level             = new List<Text>();
    public List<Text>               quest_time              = new List<Text>();
    public List<Text>               quest_reward_gold       = new List<Text>();
    public List<Image>              quest_button_imgs       = new List<Image>(); 
    public List<Button>             quest_button            = new List<Button>(); 
    public List<Text>               quest_upgradegold       = new List<Text>();
    public List<Text>               quest_levelplusgold     = new List<Text>();
    public List<Text>               quest_needlevel         = new List<Text>();
    public List<CoolTimeButton>     quest_cooltime          = new List<CoolTimeButton>();
    public List<GameObject>         quest_offobj            = new List<GameObject>();
    public List<GameObject>         quest_obj               = new List<GameObject>();
}

public class QuestUI : MonoBehaviour {
	public GameObject		QuestPanel;

	private	QuestUIInfoCon QuestInfoCon		    = new QuestUIInfoCon();
    /// <summary>
    /// Holds the last quest level each row was drawn for; InitBeforeLevel sets every entry to -1,
    /// which differs from any level of zero or more and so forces the first refresh.
    /// </summary>
    private int[] BeforeQuestLevel       = new int[(int)PLAYER.DATA.MAX_QUEST_COUNT];

    public RectTransform    ListRect;

    /// <summary>
    /// Vertical anchor of the list when the first quest is the one to show; SetListPos adds
    /// DIFF_Y_POS, the height of one row, for each quest to scroll past.
    /// </summary>
    private static float    START_Y_POS             = -3505f;
    private static float    DIFF_Y_POS              = 160f;

    public void InitBeforeLevel()
    {
        for (int i = 0; i < (int)PLAYER.DATA.MAX_QUEST_COUNT; i++)
        {
            BeforeQuestLevel[i] = -1;
        }
    }

    public void SetUI() {
        // Resetting the cache here means the next ShowQuestInfo rewrites every level, plus-gold
        // and upgrade-gold text.
        InitBeforeLevel();

		// Passing true includes inactive children, so quest lines hidden at startup are still
		// collected.
		Image[] images = QuestPanel.GetComponentsInChildren<Image>(true);
        foreach (Image image in images)
		{
			switch (image.name)
			{
	            case "QuestImg":
	                QuestInfoCon.quest_img.Add(image);
	                break;
	            case "OffImg":
	                QuestInfoCon.quest_offobj.Add(image.gameObject);
	                break;
	            // The quest button's own Image is matched here by the same name the Button loop
	            // uses, giving quest_button_imgs the graphic that ShowGoldData restyles.
	            case "QuestButton":
	                QuestInfoCon.quest_button_imgs.Add(image);
	                break;
                    case "QuestLine":
                        QuestInfoCon.quest_obj.Add(image.gameObject);
                        break;
                }
		}

		Text[] Texts = QuestPanel.GetComponentsInChildren<Text>(true);
        foreach (Text text in Texts)
		{
			switch (text.name)
			{
	            case "QuestName":
	                QuestInfoCon.quest_name.Add(text);
	                break;
	            case "QuestLevel":
	                QuestInfoCon.quest_level.Add(text);
	                break;
	            case "GetGoldText":
	                QuestInfoCon.quest_reward_gold.Add(text);
	                break;
	            case "TimeText":
	                QuestInfoCon.quest_time.Add(text);
	                break;
	            case "UpgradeGoldText":
	                QuestInfoCon.quest_upgradegold.Add(text);
	                break;
	            case "PlusGoldText":
	                QuestInfoCon.quest_levelplusgold.Add(text);
	                break;
	            case "QuestNeed":
	                QuestInfoCon.quest_needlevel.Add(text);
	                break;
	        }
		}

		Button[] Buttons = QuestPanel.GetComponentsInChildren<Button>(true);
        // index counts only buttons named QuestButton, so it gives each such button its quest
        // number in hierarchy order.
        int index = 0;
        foreach (Button button in Buttons)
        {
            switch (button.name)
            {
                case "QuestButton":
                    QuestInfoCon.quest_button.Add(button);
                    // Copying index into a fresh local gives each listener its own quest number;
                    // capturing index itself would make every handler see its final value after
                    // the loop.
                    int questIndex = index;
                    button.onClick.AddListener(() =>
                    {
                        GreateValue gValue = Static.GetInstance.GetQuestManager().GetQuestRewardGold(questIndex);
                        // A null reward value makes the click do nothing.
                        if (gValue != null)
                        {
                            // For a quest still at level 0, QuestTimeSet runs before the level-up
                            // call, so the quest's time is initialised before its first level.
                            if (Static.GetInstance.PlayerC.record.QuestLevels[questIndex] == 0)
                            {
                                Static.GetInstance.GetQuestManager().QuestTimeSet(questIndex);
                            }
                            // The sound and the redraw of this panel and the upper UI happen only
                            // when QuestLevelup reports success.
                            if (Static.GetInstance.GetQuestManager().QuestLevelup(questIndex))
                            {
                                Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
                                ShowQuestInfo();
						        Static.GetInstance.GetUIManager().AllUpperUI();
                            }
                        }
                    });
                    index++;
                    break;
            }
		}
		
		CoolTimeButton[] CoolTimes = QuestPanel.GetComponentsInChildren<CoolTimeButton>(true);
        foreach (CoolTimeButton button in CoolTimes)
		{
			switch (button.name)
			{
	            case "FrontBar":
	                QuestInfoCon.quest_cooltime.Add(button);
	                break;
	        }
		}

	}


	public void SetData() {
	    List<QuestInfo> quest_info = Static.GetInstance.GetQuestManager().QuestList;
	    for(int i = 0; i < quest_info.Count; i++)
	    {
            // Each list is bounds-checked on its own, so a panel with fewer widgets than QuestList
            // entries just leaves the extra quests without that field.
            if(i < QuestInfoCon.quest_name.Count)
            {
                QuestInfoCon.quest_name[i].text = Static.GetInstance.GetQuestManager().GetQuestName(i);
            }
            if (i < QuestInfoCon.quest_img.Count)
            {
	            Sprite spRet = Static.GetInstance.GetDataManager().GetQuestImg(i);
	            if(null != spRet)
	            {
	                QuestInfoCon.quest_img[i].sprite = spRet;
				}
            }
            if(i < QuestInfoCon.quest_name.Count) {
	            QuestInfoCon.quest_name[i].text = Static.GetInstance.GetQuestManager().GetQuestName(i);
			}
            if(i < QuestInfoCon.quest_needlevel.Count) {
	            QuestInfoCon.quest_needlevel[i].text = Static.GetInstance.GetQuestManager().GetStrNeedQuestLevel(i);
			}
        }
	}


    public void SetListPos()
    {
        // Scrolls the list so the latest acquired quest sits at the anchor: with QuestAcquireCount
        // 5, StartIndex is 4 and y is -3505 + 160 * 4 = -2865; a count of 0 clamps to 0 and keeps
        // -3505.
        int StartIndex = Static.GetInstance.PlayerC.record.QuestAcquireCount - 1;
        if(StartIndex < 0)
        {
            StartIndex = 0;
        }      
        ListRect.anchoredPosition = Vector2.up * (START_Y_POS + DIFF_Y_POS * StartIndex);
    }

	public void ShowQuestBar()
    {
	    List<QuestInfo> quest_info = Static.GetInstance.GetQuestManager().QuestList;
        for (int i = 0; i < quest_info.Count; i++)
        {
            if (i < QuestInfoCon.quest_cooltime.Count)
            {
                // Each quest's bar is redrawn from the value GetQuestTimePer returns for that
                // index.
                QuestInfoCon.quest_cooltime[i].ShowCoolTime(Static.GetInstance.GetQuestManager().GetQuestTimePer(i));
            }
        }
    }

    public void ShowGoldData()
    {
        List<QuestInfo> quest_info = Static.GetInstance.GetQuestManager().QuestList;
        for (int i = 0; i < quest_info.Count; i++)
        {
            if (i < QuestInfoCon.quest_button_imgs.Count)
            {
                // With QuestAcquireCount 3, indices 0 to 4 are checked with IsQuestLevelup and
                // highlighted when it is true, while every later button gets the unhighlighted
                // line sprite.
                if(i <= Static.GetInstance.PlayerC.record.QuestAcquireCount + 1)
                {
                    if (Static.GetInstance.GetQuestManager().IsQuestLevelup(i)) {
                       
                        Static.GetInstance.GetDataManager().SetSpriteLine(true, QuestInfoCon.quest_button_imgs[i]);
                    }
                    else
                    {
                        Static.GetInstance.GetDataManager().SetSpriteLine(false, QuestInfoCon.quest_button_imgs[i]);
                    }
				}
				else
				{
                    Static.GetInstance.GetDataManager().SetSpriteLine(false, QuestInfoCon.quest_button_imgs[i]);
				}
            }
        }

    }
    /// <summary>
    /// Coroutine that shows or hides every quest line in batches, starting two rows before the
    /// acquired count; it only advances when driven by StartCoroutine or another iterator driver.
    /// </summary>
    public IEnumerator ActiveLine(bool bRet)
    {
        int QuestCount = QuestInfoCon.quest_obj.Count;
        int StartIndex = Static.GetInstance.PlayerC.record.QuestAcquireCount - 2;
        if(StartIndex < 0)
        {
            StartIndex = 0;
        }
        // Clamping to QuestCount - 7 keeps the start at least seven rows from the end of the list;
        // with 20 lines and QuestAcquireCount 30, StartIndex 28 becomes 13.
        if(StartIndex > QuestCount - 7)
        {
            StartIndex = QuestCount - 7;
        }
        int RunIndex = 0;
        for (int i = StartIndex ; i < StartIndex + QuestCount; i++ )
        {
            // The modulo wraps the walk so each line is visited once: with 20 lines and StartIndex
            // 8, the order is 8 to 19, then 0 to 7.
            int Index = i % QuestCount;
            QuestInfoCon.quest_obj[Index].SetActive(bRet);
            RunIndex++;
            // RunIndex passes 7 on the eighth line toggled, so the coroutine pauses 0.25 seconds
            // after each group of eight and restarts the count.
            if (RunIndex > 7)
            {
                yield return new WaitForSeconds(0.25f);
                RunIndex = 0;
            }
        }
    }
    public void ShowQuestInfo() {
	    List<QuestInfo> quest_info = Static.GetInstance.GetQuestManager().QuestList;

	    for(int i = 0; i < quest_info.Count; i++)
	    {
            if(i < QuestInfoCon.quest_name.Count)
            {
                // Names of quests at level 0 or below are drawn gray, and those of levelled quests
                // white.
                if(Static.GetInstance.PlayerC.record.QuestLevels[i] <= 0)
                {
                    QuestInfoCon.quest_name[i].color = Color.gray;
                }   
                else {
                    QuestInfoCon.quest_name[i].color = Color.white;
                }
            }

            // Time and reward texts are rewritten on every call, independent of the level cache.
            if (i < QuestInfoCon.quest_time.Count) {
	            QuestInfoCon.quest_time[i].text = Static.GetInstance.GetQuestManager().GetQuestTime(i);
			}
            if (i < QuestInfoCon.quest_reward_gold.Count) {
	            QuestInfoCon.quest_reward_gold[i].text = Static.GetInstance.GetQuestManager().GetStrQuestRewardGold(i);
            }
            // Level-dependent texts are rebuilt only when the level differs from the cached one; a
            // quest going from 3 to 4 refreshes once, then is skipped until its next level change.
            if (BeforeQuestLevel[i] != Static.GetInstance.PlayerC.record.QuestLevels[i])
            {
                if (i < QuestInfoCon.quest_level.Count)
                {
                    QuestInfoCon.quest_level[i].text = string.Format("{0}Lv", Static.GetInstance.PlayerC.record.QuestLevels[i].ToString());
                }
                if (i < QuestInfoCon.quest_levelplusgold.Count)
                {
                    QuestInfoCon.quest_levelplusgold[i].text = Static.GetInstance.GetQuestManager().GetStrQuestLevelGold(i);
                }

                if (i < QuestInfoCon.quest_upgradegold.Count)
                {
                    QuestInfoCon.quest_upgradegold[i].text = Static.GetInstance.GetQuestManager().GetStrQuestUpgradeGold(i);
                }
                // The cache is updated only for levels above 0, so a level-0 quest keeps -1 and
                // has these texts rewritten on every call.
                if(Static.GetInstance.PlayerC.record.QuestLevels[i] > 0)
                {
                    BeforeQuestLevel[i] = Static.GetInstance.PlayerC.record.QuestLevels[i];
                }
            }
            if (i < QuestInfoCon.quest_offobj.Count)
            {
                // The cover object is hidden for the same window ShowGoldData uses, indices up to
                // QuestAcquireCount + 1, and shown for every later quest; activeSelf is checked
                // first so SetActive is called only when the state changes.
                if (Static.GetInstance.PlayerC.record.QuestAcquireCount + 1 >= i)
                {
                    if (QuestInfoCon.quest_offobj[i].activeSelf) {
                        
                        QuestInfoCon.quest_offobj[i].SetActive(false);
                    }
                }
                else
                {
                    if (false == QuestInfoCon.quest_offobj[i].activeSelf)
                    {
                        QuestInfoCon.quest_offobj[i].SetActive(true);
                    }
                }
            }
            if (i < QuestInfoCon.quest_needlevel.Count) {
	            int iNeedQuestLev = Static.GetInstance.GetQuestManager().GetNeedQuestLevel(i);
	            // A requirement of 0 or less leaves the text colour as it was.
	            if(iNeedQuestLev > 0) {
					// The needed level is compared with the BUTLER_TRAINING growth level, red while not
					// yet met.
					int iGrowthLev = Static.GetInstance.PlayerC.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.BUTLER_TRAINING];

					if(iNeedQuestLev <= iGrowthLev) {
						QuestInfoCon.quest_needlevel[i].color = Color.white;
					}
					else {
                        QuestInfoCon.quest_needlevel[i].color = Color.red;

                    }
				}
			}
        }
        // Button highlighting is refreshed last, after the levels and cover objects above have
        // been updated.
        ShowGoldData();
    }
}
