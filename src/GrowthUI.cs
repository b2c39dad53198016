/*
 * Runs the growth upgrade panel. SetUI gathers widgets by object name, wires the single and
 * tenfold upgrade buttons to the growth manager and resets the list's scroll offset. SetData
 * writes names, scripts and images. ShowGrowthInfo writes the level-dependent costs, stage
 * requirements and stat values. ActiveLine is a coroutine that toggles line objects in batches.
 * After any successful upgrade the panel is redrawn, MakeStat runs on the player and the player is
 * saved. List index i matches the GROWTH_TYPE whose value is i, so widgets must appear in enum
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class GrowthUI : MonoBehaviour {
    public GameObject		GrowthPanel;

    /// <summary>
    /// Holds the parallel per-growth widget lists that SetUI fills.
    /// </summary>
    private	GrowthUIInfoCon GrowthInfoCon		    = new GrowthUIInfoCon();
    public RectTransform    ListRect;
    /// <summary>
    /// Vertical anchored position that both SetUI and SetListPos put the list back to. Because it
    /// is static, every instance shares it.
    /// </summary>
    private static float    START_Y_POS             = -870f;

    public void SetUI() {
		
		Image[] images = GrowthPanel.GetComponentsInChildren<Image>(true);
        foreach (Image image in images)
		{
			switch (image.name)
			{
	            case "GrowthImg":
	                GrowthInfoCon.growth_imgs.Add(image);
	                break;
	            case "UpgradePoint":
	                GrowthInfoCon.growth_currency_imgs.Add(image);
	                break;
	            case "GrowthLine":
                    // Line images are kept as GameObjects so that ActiveLine can switch them on
                    // and off.
                    GrowthInfoCon.growth_obj.Add(image.gameObject);
                    break;
	        }
		}

		Text[] Texts = GrowthPanel.GetComponentsInChildren<Text>(true);
        foreach (Text text in Texts)
		{
			switch (text.name)
			{
	            case "GrowthName":
	                GrowthInfoCon.growth_names.Add(text);
	                break;
	            case "GrowthLevel":
	                GrowthInfoCon.growth_levels.Add(text);
	                break;
	            case "GrowthAbility":
	                GrowthInfoCon.growth_ability.Add(text);
	                break;
	            case "GrowthStat":
	                GrowthInfoCon.growth_stats.Add(text);
	                break;
	            case "UpgradePointText":
	                GrowthInfoCon.growth_upgrades.Add(text);
	                break;
	            case "10UpgradePointText":
	                GrowthInfoCon.growth_10upgrades.Add(text);
	                break;
	            case "10LevelUpCount":
	                GrowthInfoCon.growth_10levelupcounts.Add(text);
	                break;
	            case "GrowthStage":
	                GrowthInfoCon.growth_stage.Add(text);
	                break;
	        }
		}

		Button[] Buttons = GrowthPanel.GetComponentsInChildren<Button>(true);
        // Single and tenfold buttons are numbered independently. Each counter advances only on its
        // own button name.
        int iButtonIndex = 0, i10ButtonIndex = 0;
        foreach (Button button in Buttons)
		{
			switch (button.name)
			{
	            case "GrowthButton":
                    // Copied into a local so each listener keeps its own index; capturing
                    // iButtonIndex itself would leave every button with its final count.
                    int iGrowthType = iButtonIndex;
	                GrowthInfoCon.growth_buttons.Add(button);
	                button.onClick.AddListener(() =>
	                {
	                    // When the manager refuses the upgrade, the click does nothing else.
	                    if (Static.GetInstance.GetGrowthManager().UpgradeGrowth((PLAYER.GROWTH_TYPE)iGrowthType))
	                    {
	                        Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
	                        ShowGrowthInfo();
	                        Static.GetInstance.PlayerC.MakeStat();
	                        Save.SaveInfo(Static.GetInstance.PlayerC);
	                    }
	                });
	                iButtonIndex++;
	                break;
	            case "10GrowthButton":
	                int i10GrowthType = i10ButtonIndex;
	                GrowthInfoCon.growth_10buttons.Add(button);
	                button.onClick.AddListener(() =>
	                {
	                    bool bSuccess = false;
	                    // All ten attempts run even after one fails, and the click counts as a
	                    // success if any attempt succeeds. A partial run therefore still plays one
	                    // sound, refreshes once and saves once.
	                    for (int i = 0; i < 10; i++)
	                    {
	                        if (Static.GetInstance.GetGrowthManager().UpgradeGrowth((PLAYER.GROWTH_TYPE)i10GrowthType))
	                        {
	                            bSuccess = true;
	                        }
	                    }
	                    if (bSuccess)
	                    {
	                        Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE);
	                        ShowGrowthInfo();
	                        Static.GetInstance.PlayerC.MakeStat();
	                        Save.SaveInfo(Static.GetInstance.PlayerC);
	                    }
	                });
	                i10ButtonIndex++;
	                break;
	        }
		}
        // Puts the list at the same offset SetListPos uses, so a freshly built panel starts there.
        ListRect.anchoredPosition = Vector2.up * START_Y_POS;
	}

	public void SetData() {
	    Dictionary<PLAYER.GROWTH_TYPE, GrowthInfo> growth_info = Static.GetInstance.GetGrowthManager().GrowthContainer;
        for (int i = 0; i < growth_info.Count; i++)
        {
            PLAYER.GROWTH_TYPE pGrowth = (PLAYER.GROWTH_TYPE)i;
            if(i < GrowthInfoCon.growth_imgs.Count)
            {
                Sprite spGrowthImg = Static.GetInstance.GetDataManager().GetGrowthImgs(i);
                // A null sprite leaves the image's current sprite in place.
                if (null != spGrowthImg)
                {
                    GrowthInfoCon.growth_imgs[i].sprite = spGrowthImg;
                }
            }
            if(i < GrowthInfoCon.growth_names.Count)
            {
                GrowthInfoCon.growth_names[i].text = Static.GetInstance.GetGrowthManager().GetGrowthName(pGrowth);
            }
            if(i < GrowthInfoCon.growth_ability.Count)
            {
                GrowthInfoCon.growth_ability[i].text = Static.GetInstance.GetGrowthManager().GetGrowthScript(pGrowth);
            }
            if(i < GrowthInfoCon.growth_currency_imgs.Count)
            {
                // The currency icon is chosen by the growth's point_type.
                GrowthInfoCon.growth_currency_imgs[i].sprite = Static.GetInstance.GetDataManager().GetCurrencyImg(growth_info[pGrowth].point_type);
            }
        }
	}

    public void ShowGrowthInfo() {
	    Dictionary<PLAYER.GROWTH_TYPE, GrowthInfo> growth_info = Static.GetInstance.GetGrowthManager().GrowthContainer;
        for (int i = 0; i < growth_info.Count; i++)
        {
            PLAYER.GROWTH_TYPE pGrowth = (PLAYER.GROWTH_TYPE)i;
            if(i < GrowthInfoCon.growth_levels.Count)
            {
                GrowthInfoCon.growth_levels[i].text = string.Format("Lv {0}", Static.GetInstance.GetGrowthManager().GetStrGrowthLevel(pGrowth));
            }
            if(i < GrowthInfoCon.growth_upgrades.Count) 
            {
                GrowthInfoCon.growth_upgrades[i].text = Static.GetInstance.GetGrowthManager().GetStrGrowthPoint(pGrowth);
            }
            if(i < GrowthInfoCon.growth_10upgrades.Count)
            {
                int iCount = 0;
                // growth_10levelupcounts needs an entry wherever growth_10upgrades has one. The
                // manager returns iCount through the out parameter, and it prints after "+Lv".
                GrowthInfoCon.growth_10upgrades[i].text = Static.GetInstance.GetGrowthManager().GetStr10GrowthPoint(pGrowth, out iCount);
                GrowthInfoCon.growth_10levelupcounts[i].text = string.Format("+Lv{0}", iCount);
            }
            if (i < GrowthInfoCon.growth_stage.Count)
            {
                int iGrowthStage = Static.GetInstance.GetGrowthManager().GetNeedStage(pGrowth);
                // A requirement of zero or less leaves the stage label untouched. Otherwise the
                // label turns red while the required stage is above the player's recorded
                // MAX_STAGE.
                if(iGrowthStage > 0)
                {
                    GrowthInfoCon.growth_stage[i].text = string.Format("{0}{1}", iGrowthStage, Static.GetInstance.GetTextManager().GetText(28));
                    if(iGrowthStage > Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE))
                    {
                        GrowthInfoCon.growth_stage[i].color = Color.red;
                    }
                    else
                    {
                        GrowthInfoCon.growth_stage[i].color = Color.white;
                    }
                }
            }
            if (i < GrowthInfoCon.growth_stats.Count) {

                // Attack speed shows the raw growth level with a Korean suffix, and the two floor
                // types show the growth value with a different Korean suffix. All other types
                // treat the value as tenths of a percent, so 150 shows "15%".
                switch(pGrowth)
                {
                    case PLAYER.GROWTH_TYPE.ATTACKSPEED_UP:
                        GrowthInfoCon.growth_stats[i].text = string.Format("{0}단계", Static.GetInstance.PlayerC.record.GrowthLevels[i]);
                        break;
                    case PLAYER.GROWTH_TYPE.BOOST_FLOOR:
                    case PLAYER.GROWTH_TYPE.REVIVE_LOAD:
                        GrowthInfoCon.growth_stats[i].text = string.Format("{0}층", Static.GetInstance.GetGrowthManager().GetGrowthValue(pGrowth));
                        break;
                    default:
                        GrowthInfoCon.growth_stats[i].text = string.Format("{0:F0}%", Static.GetInstance.GetGrowthManager().GetGrowthValue(pGrowth) / 10f);
                        break;
                }
            }
        }
	}

    public IEnumerator ActiveLine(bool bRet)
    {
        // Yields after every eighth object, because RunIndex first passes 7 on the eighth. With 20
        // lines the coroutine pauses 0.25 seconds after the 8th and the 16th, then finishes
        // without a final wait.
        int GrowthCount = GrowthInfoCon.growth_obj.Count;
        int RunIndex = 0;
        for (int i = 0; i < GrowthCount; i++)
        {
            GrowthInfoCon.growth_obj[i].SetActive(bRet);
            RunIndex++;
            if (RunIndex > 7)
            {
                yield return new WaitForSeconds(0.25f);
                RunIndex = 0;
            }
        }
    }

    /// <summary>
    /// Resets the scroll offset without rebuilding any widgets.
    /// </summary>
    public void SetListPos()
    {
        ListRect.anchoredPosition = Vector2.up * START_Y_POS;
    }
}
