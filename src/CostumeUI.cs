/*
 * Fills and refreshes a costume list panel. SetUI gathers components under CostumePanel, inactive
 * ones included, into the parallel lists of CostumeUIInfoCon by object name, and wires the upgrade
 * and equip buttons. SetData writes names, images and stats. ShowCostumeInfo redraws stage, price
 * and equip visibility. Each list position i is treated as PLAYER.COSTUME value i, so the
 * hierarchy order must match the enum, and SetUI has to run once before the other methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
/// <summary>
/// Rows are matched by index across these lists; costume_gameobjs holds the CostumeLine objects
/// toggled by ActiveLine.
/// </summary>
public class CostumeUIInfoCon
{
    public List<Image> costume_imgs = new List<Image>();
    public List<Image> costume_currency_imgs = new List<Image>();
    public List<Text> costume_names = new List<Text>();
    public List<Text> costume_stage = new List<Text>();
    public List<Text> costume_price = new List<Text>();
    public List<Text> costume_stat = new List<Text>();
    public List<Text> costume_static_equip = new List<Text>();
    public List<Button> costume_upgradebutton = new List<Button>();
    public List<Button> costume_equipbutton = new List<Button>();
    public List<GameObject> costume_gameobjs = new List<GameObject>();
}


public class CostumeUI : MonoBehaviour
{
    public GameObject CostumePanel;
    public RectTransform ListRect;
    /// <summary>
    /// Anchored y of the list, restored by both SetUI and SetListPos.
    /// </summary>
    private static float START_Y_POS = -580f;

    private CostumeUIInfoCon CostumeInfoCon = new CostumeUIInfoCon();

    public void SetUI()
    {
         // The search order of the hierarchy decides each component's list index.
         Image[] Imgs = CostumePanel.GetComponentsInChildren<Image>(true);

        foreach (Image img in Imgs)
        {
            switch (img.name)
            {
                case "CostumeImg":
                {
                    CostumeInfoCon.costume_imgs.Add(img);
                    break;
                }
                case "UpgradePoint":
                {
                    CostumeInfoCon.costume_currency_imgs.Add(img);
                    break;
                }
                case "CostumeLine":
                {
                    CostumeInfoCon.costume_gameobjs.Add(img.gameObject);
                    break;
                }
            }
        }


        Text[] Texts = CostumePanel.GetComponentsInChildren<Text>(true);

        foreach (Text text in Texts)
        {
            switch (text.name)
            {
                case "CostumeName":
                {
                    CostumeInfoCon.costume_names.Add(text);
                    break;
                }
                
                case "CostumeStage":
                {
                    CostumeInfoCon.costume_stage.Add(text);
                    break;
                }
                case "CostumeStat":
                {
                    CostumeInfoCon.costume_stat.Add(text);
                    break;
                }
                case "UpgradePointText":
                {
                    CostumeInfoCon.costume_price.Add(text);
                    break;
                }
                case "EquipText":
                {
                    CostumeInfoCon.costume_static_equip.Add(text);
                    break;
                }
            }
        }

        
        Button[] Buttons = CostumePanel.GetComponentsInChildren<Button>(true);

        foreach (Button button in Buttons)
        {
            switch (button.name)
            {
                case "CostumeButton":
                {
                    CostumeInfoCon.costume_upgradebutton.Add(button);
                    break;
                }
                case "EquipButton":
                {
                    CostumeInfoCon.costume_equipbutton.Add(button);
                    break;
                }
            }
        }


        // Upgrade buttons map by index to PLAYER.COSTUME; calling SetUI again would add a second
        // set of listeners.
        for (int i = 0; i < CostumeInfoCon.costume_upgradebutton.Count; i++)
        {
            // Copied to a local so each listener captures its own costume rather than the shared
            // loop variable.
            PLAYER.COSTUME TempCostume = (PLAYER.COSTUME)i;
            //=====================================Point를 통한 Upgrade 구조(V2)
            if (TempCostume == PLAYER.COSTUME.NORMAL)
            {
                // The NORMAL button is hidden but still receives a listener.
                CostumeInfoCon.costume_upgradebutton[i].gameObject.SetActive(false);
            }
            CostumeInfoCon.costume_upgradebutton[i].onClick.AddListener(() =>
            {
                // The panel is redrawn only when Upgrade reports success.
                if (Static.GetInstance.GetCostumeManager().Upgrade(TempCostume))
                {
                    ShowCostumeInfo();
                }
            });
        }

        for(int i = 0; i < CostumeInfoCon.costume_equipbutton.Count; i++)
        {
             PLAYER.COSTUME TempCostume = (PLAYER.COSTUME)i; 
             CostumeInfoCon.costume_equipbutton[i].onClick.AddListener(() => {
                // PlayerC and PlayerCopy both receive the chosen costume.
                Static.GetInstance.PlayerC.SetCostumData(TempCostume);
                Static.GetInstance.PlayerCopy.SetCostumData(TempCostume);
            });
        }

        // Scrolls the list back to START_Y_POS.
        ListRect.anchoredPosition = Vector2.up * START_Y_POS;

        
    }

    public void SetData()
    {
        Dictionary<PLAYER.COSTUME, CostumeInfo> CoustumeContainer = Static.GetInstance.GetCostumeManager().CostumeContainer;

        // Assumes the container's keys are costume values 0 to Count minus 1; rows missing from a
        // list are skipped.
        for (int i =0; i < CoustumeContainer.Count; i++)
        {
            PLAYER.COSTUME CostumeType = (PLAYER.COSTUME)i;
            
            if (i < CostumeInfoCon.costume_names.Count)
            {
                CostumeInfoCon.costume_names[i].text = Static.GetInstance.GetCostumeManager().GetCostumeName(CostumeType);
            }
            
            
            if (i < CostumeInfoCon.costume_imgs.Count)
            {
                Sprite Sp = Static.GetInstance.GetDataManager().GetCostumeImgs(i);
                // With no sprite, the prefab image stays.
                if (null != Sp)
                {
                   CostumeInfoCon.costume_imgs[i].sprite = Sp;
                }    
            }
            

            if (i < CostumeInfoCon.costume_stat.Count)
            {
                CostumeInfoCon.costume_stat[i].text = Static.GetInstance.GetCostumeManager().GetStrStat(CostumeType);
            }
        }

        foreach (Text text in CostumeInfoCon.costume_static_equip)
        {
            // Every equip label gets text entry 30.
            text.text = Static.GetInstance.GetTextManager().GetText(30);
        }
    }

    public void ShowCostumeInfo()
    {
        Dictionary<PLAYER.COSTUME, CostumeInfo> CoustumeContainer = Static.GetInstance.GetCostumeManager().CostumeContainer;
            
        for (int i = 0; i < CoustumeContainer.Count; i++)
        {
            // Rows past the length of costume_stage get no stage, price or equip update, since
            // those steps sit inside this check.
            if (i < CostumeInfoCon.costume_stage.Count)
            {
                //스테이지 SKull 및 착용여부(임시)
                PLAYER.COSTUME TempCostume = (PLAYER.COSTUME)i;

                int Stage = Static.GetInstance.GetCostumeManager().GetCostumeStage(TempCostume);
                // Stage 12 shows as 12 followed by text entry 28; a stage of 0 or less leaves the
                // old text and color.
                if (Stage > 0)
                { 
                    CostumeInfoCon.costume_stage[i].text 
                        = string.Format("{0}{1}", Stage , Static.GetInstance.GetTextManager().GetText(28));


                        // Red marks a stage above the player's MAX_STAGE record, e.g. stage 15
                        // against a record of 12.
                        if (Stage > Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE))
                        {
                            CostumeInfoCon.costume_stage[i].color = Color.red;
                        }
                        else
                        {
                            CostumeInfoCon.costume_stage[i].color = Color.white;
                        }
                }
 
                if (i < CostumeInfoCon.costume_price.Count)
                {
                    CostumeInfoCon.costume_price[i].text = Static.GetInstance.GetCostumeManager().GetStrCostumePoint(TempCostume);
                }
                
                if (i < CostumeInfoCon.costume_equipbutton.Count)
                {
                    // The equip button is visible only while IsCostumeOn returns true.
                    CostumeInfoCon.costume_equipbutton[i].gameObject.SetActive(Static.GetInstance.GetCostumeManager().IsCostumeOn(TempCostume));
                }
            }
        }        
    }

    /// <summary>
    /// Resets the list scroll without rebuilding anything.
    /// </summary>
    public void SetListPos()
    {
        ListRect.anchoredPosition = Vector2.up * START_Y_POS;
    }

    //선 이펙트
        public IEnumerator ActiveLine(bool bRet)
    {
        // Must run through StartCoroutine; after every 8 lines it waits 0.25 seconds, so 20 lines
        // go 8, wait, 8, wait, 4.
        int LineCount = CostumeInfoCon.costume_gameobjs.Count;
        int RunIndex = 0;
        for (int i = 0; i < LineCount; i++)
        {
            CostumeInfoCon.costume_gameobjs[i].SetActive(bRet);
            RunIndex++;
            if (RunIndex > 7)
            {
                yield return new WaitForSeconds(.25f);
                RunIndex = 0;
            }
        }   
    }
}
