/*
 * Builds and drives a two-tab panel of dungeons and treasures. SetUI scans the tab bar under
 * DungeonButtonObj, then DungeonPanels[0] for dungeon rows and DungeonPanels[1] for treasure rows.
 * Each scan collects components by object name, inactive ones included, into parallel lists and
 * attaches click listeners. SetData fills fixed names, scripts and images. ShowPanel records the
 * chosen tab, swaps the tab sprites and calls ShowInnerPanelSet, which refreshes the counters,
 * points scroll_rect at that tab's RectTransform and redraws its rows. A row's list position
 * serves as the dungeon or treasure index for the managers and the player record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-dungeon rows matched by index; dungeon_offobj holds the OffImg overlays shown over locked
/// dungeons.
/// </summary>
public class DungeonInfoCon
{
    public List<Image> dungeon_imgs = new List<Image>();
    public List<Text> dungeon_names = new List<Text>();
    public List<Text> dungeon_scripts = new List<Text>();
    public List<Text> dungeon_points = new List<Text>();
    public List<Button> dungeon_buttons = new List<Button>();
    public List<GameObject> dungeon_offobj = new List<GameObject>();
}


/// <summary>
/// Per-treasure rows matched by index; treasure_offobj overlays mark treasures whose requirement is
/// not met.
/// </summary>
public class TreasureInfoCon
{
    public List<Image> treasure_imgs = new List<Image>();
    public List<Text> treasure_names = new List<Text>();
    public List<Text> treasure_scripts = new List<Text>();
    public List<Text> treasure_levels = new List<Text>();
    public List<Text> treasure_values = new List<Text>();
    public List<Text> treasure_needs = new List<Text>();
    public List<Text> treasure_points = new List<Text>();
    public List<Button> treasure_buttons = new List<Button>();
    public List<GameObject> treasure_offobj = new List<GameObject>();
}

public class DungeonUI : MonoBehaviour
{
    /// <summary>
    /// Set by ShowPanel; it decides which panel ShowInnerPanelSet points the scroll view at and
    /// redraws.
    /// </summary>
    public UI.DUNGEONPANEL CurrentDungeonPanel;
    public GameObject DungeonButtonObj;
    /// <summary>
    /// Positions follow UI.DUNGEONPANEL, and ShowPanel activates only the chosen one.
    /// </summary>
    public GameObject[] DungeonPanels;

    private DungeonInfoCon DungeonInfoCon = new DungeonInfoCon();
    private TreasureInfoCon TreasureInfoCon = new TreasureInfoCon();

    private List<Button> DungeonButtons = new List<Button>();

    /// <summary>
    /// Tab images, indexed by panel value in ShowPanel, and their texts; SetData needs at least two
    /// texts.
    /// </summary>
    private List<Image> PanelButtonImgs = new List<Image>();
    private List<Text> PanelButtonTexts = new List<Text>();
    /// <summary>
    /// Enter labels from the dungeon panel; each one gets text entry 50.
    /// </summary>
    private List<Text> EnterButtonTexts = new List<Text>();

    /// <summary>
    /// Found by name under DungeonButtonObj; if a name repeats, the last match wins.
    /// </summary>
    private Text EnterText;
    private Text EnterTimeText;
    private Text SkullText;

    /// <summary>
    /// Slots 0 and 1 are filled by the panel scans and later swapped into scroll_rect.content.
    /// </summary>
    private RectTransform[] PanelRects = new RectTransform[(int)UI.DUNGEONPANEL.MAX];

    /// <summary>
    /// Its content is reassigned to the active tab's RectTransform on each redraw.
    /// </summary>
    public UnityEngine.UI.ScrollRect scroll_rect;


    public void SetUI()
    {
        // Must run before SetData and ShowPanel, which read the lists these calls fill; a second
        // call would duplicate entries and listeners.
        DungeonPanelButtonUI();
        DungeonPanelDungeonUI();
        DungeonPanelTreasurePanel();
    }
    public void SetData()
    {
        // The name list sets the dungeon count; the other lists are bounds-checked, so missing
        // rows are skipped.
        for (int i = 0; i < DungeonInfoCon.dungeon_names.Count ; i++)
        {
            DungeonInfoCon.dungeon_names[i].text = Static.GetInstance.GetDungeonManger().GetDungeonName(i);
            
            if (i < DungeonInfoCon.dungeon_scripts.Count)
            {
                DungeonInfoCon.dungeon_scripts[i].text = Static.GetInstance.GetDungeonManger().GetDungeonScript(i);
            }

            if (i < DungeonInfoCon.dungeon_points.Count)
            {
                DungeonInfoCon.dungeon_points[i].text = Static.GetInstance.GetDungeonManger().GetStrDungeonPoint(i);
            }
            
            if (i < DungeonInfoCon.dungeon_imgs.Count)
            {
                // A null sprite keeps the prefab image.
                Sprite Sp = Static.GetInstance.GetDataManager().GetDungeonImg(i);
                if (null != Sp)
                {
                    DungeonInfoCon.dungeon_imgs[i].sprite = Sp;
                }    
            }
            
        }

        // Treasure rows likewise follow the name list, and TreasureLevels must have an entry for
        // each of them.
        for (int i = 0; i < TreasureInfoCon.treasure_names.Count ; i++)
        {
            int val = Static.GetInstance.PlayerC.record.TreasureLevels[i];
            TreasureInfoCon.treasure_names[i].text = Static.GetInstance.GetDungeonManger().GetTreasureName(i);
            if (i < TreasureInfoCon.treasure_scripts.Count)
            {
                TreasureInfoCon.treasure_scripts[i].text = Static.GetInstance.GetDungeonManger().GetTreasureScript(i);
            }
            if (i < TreasureInfoCon.treasure_needs.Count)
            {
                TreasureInfoCon.treasure_needs[i].text = Static.GetInstance.GetDungeonManger().GetStrTreasureNeed(i);
            }

            if (i < TreasureInfoCon.treasure_imgs.Count)
            {
                Sprite Sp = Static.GetInstance.GetDataManager().GetTreasureImg(i);
                if (null != Sp)
                {
                    TreasureInfoCon.treasure_imgs[i].sprite = Sp;
                }    
            }

        }

        // The tab labels take text entries 11 and 17 for tabs 0 and 1.
        PanelButtonTexts[0].text = Static.GetInstance.GetTextManager().GetText(11);
        PanelButtonTexts[1].text = Static.GetInstance.GetTextManager().GetText(17);

        foreach (Text enterButText in EnterButtonTexts)
        {
            enterButText.text = Static.GetInstance.GetTextManager().GetText(50);
        }
    }
    /// <summary>
    /// Scans the tab bar for tab buttons, tab images and the three single texts.
    /// </summary>
    public void DungeonPanelButtonUI()
    {
        
        // Inactive buttons are included, so hidden tabs still count toward the array index.
        Button[] Buttons = DungeonButtonObj.GetComponentsInChildren<Button>(true);

        
        
        // PanelIndex is the index in the full button array, not the count of PanelButtons, so panel
        // tabs have to come first in the hierarchy for the enum cast to line up.
        for (int i = 0; i < Buttons.Length; i++)
        {
            // 익명함수 이벤트 추가(커스텀방식으로는 발동이 안됨)
            
            switch (Buttons[i].name)
            {
                case "PanelButton":
                {
                    DungeonButtons.Add(Buttons[i]);
                    // Copied per iteration so each listener opens its own panel.
                    int PanelIndex = i;
                    Buttons[i].onClick.AddListener(() => ShowPanel((UI.DUNGEONPANEL)PanelIndex));
                    break;
                }
                default: break;
            }
        }


        Image[] Imgs = DungeonButtonObj.GetComponentsInChildren<Image>(true);
                
        foreach (Image img in Imgs)
        {
            switch (img.name)
            {
                case "PanelButton":
                {
                    PanelButtonImgs.Add(img);
                    // Takes the first active Text on the PanelButton object itself or its
                    // children.
                    PanelButtonTexts.Add(img.gameObject.GetComponentInChildren<Text>());
                    break;
                }   
            }
        }


        Text[] Texts = DungeonButtonObj.GetComponentsInChildren<Text>(true);

        foreach (Text text in Texts)
        {
            switch (text.name)
            {
                case "EnterText":
                {
                    EnterText = text;
                    break;
                }
                case "EnterTimeText":
                {
                    EnterTimeText = text;
                    break;
                }
                case "SkullText":
                {
                    SkullText = text;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Scans DungeonPanels[0] for dungeon row texts, buttons, images and overlays.
    /// </summary>
    public void DungeonPanelDungeonUI()
    {
        GameObject DungeonPanel = DungeonPanels[0];

        PanelRects[0] = DungeonPanel.GetComponent<RectTransform>();

        Text[] Texts = DungeonPanel.GetComponentsInChildren<Text>(true);

       
        
        foreach (Text text in Texts)
        {
            switch (text.name)
            {
                case "DungeonName":
                {
                    DungeonInfoCon.dungeon_names.Add(text);
                    break;
                }
                case "DungeonExplain":
                {
                    DungeonInfoCon.dungeon_scripts.Add(text);
                    break;
                }
                case "DungeonPoint":
                {
                    DungeonInfoCon.dungeon_points.Add(text);
                    break;
                }
                case "EnterText":
                {
                    // EnterText objects inside the dungeon panel are button labels, separate from
                    // the EnterText field found in the tab bar.
                    EnterButtonTexts.Add(text);
                    break;
                }
            }
        }

        Button[] Buttons = DungeonPanel.GetComponentsInChildren<Button>(true);

        // Counts only DungeonButton matches, so dungeon indices ignore the other buttons in the
        // panel.
        int DungeonCount = 0;

        foreach (Button button in Buttons)
        {
            switch (button.name)
            {
                case "DungeonButton":
                {
                    // A local copy gives each listener its own dungeon index.
                    int DungeonIndex = DungeonCount;
                    DungeonInfoCon.dungeon_buttons.Add(button);
                    button.onClick.AddListener(() => {
                        // Entry is refused while a dungeon is already flagged or the camera is
                        // off.
                        if (Static.GetInstance.GetRegenManager().GetDungeonFlag())
                        {
                            return;
                        }
                        if (Static.GetInstance.GetRegenManager().IsCameraOff())
                        {
                            return;
                        }

                        // Lock check: with DungeonAcquireCount at 2, dungeons 0 to 2 open and
                        // dungeon 3 is refused, matching the overlays in ShowDungeonPanel.
                        if (Static.GetInstance.PlayerC.record.DungeonAcquireCount < DungeonIndex)
                        {
                            return;
                        }

                        if (Static.GetInstance.GetDungeonManger().IsEnterDungeon(DungeonIndex))
                        {
                            // SetEndFlag is called before the dungeon flag is raised, and then the
                            // panel redraws.
                            Static.GetInstance.GetRegenManager().SetEndFlag();
                            Static.GetInstance.GetRegenManager().SetDungeonFlag(true, DungeonIndex);
                            ShowInnerPanelSet();
                        }
                    });
                    DungeonCount++;
                    break;
                }
                default: break;
            }
        }

        Image[] Imgs = DungeonPanel.GetComponentsInChildren<Image>(true);
                
        foreach (Image img in Imgs)
        {
            switch (img.name)
            {
                case "OffImg":
                {
                    DungeonInfoCon.dungeon_offobj.Add(img.gameObject);
                    break;
                }
                case "DungeonImg":
                {
                    DungeonInfoCon.dungeon_imgs.Add(img);
                    break;
                }   
            }
        }
    }

    /// <summary>
    /// Same kind of scan for the treasure rows under DungeonPanels[1], wiring the upgrade buttons.
    /// </summary>
    public void DungeonPanelTreasurePanel()
    {
        GameObject TreasurePanel = DungeonPanels[1];
        PanelRects[1] = TreasurePanel.GetComponent<RectTransform>();

        Text[] Texts = TreasurePanel.GetComponentsInChildren<Text>(true);
        
        foreach (Text text in Texts)
        {
            switch (text.name)
            {
                case "TreasureName":
                {
                    TreasureInfoCon.treasure_names.Add(text);
                    break;
                }
                case "TreasureExplain":
                {
                    TreasureInfoCon.treasure_scripts.Add(text);
                    break;
                }
                case "TreasureLevel":
                {
                    TreasureInfoCon.treasure_levels.Add(text);
                    break;
                }
                case "TreasureValue":
                {
                    TreasureInfoCon.treasure_values.Add(text);
                    break;
                }
                case "TreasureNeed":
                {
                    TreasureInfoCon.treasure_needs.Add(text);
                    break;
                }
                case "UpgradeSkullText":
                {
                    TreasureInfoCon.treasure_points.Add(text);
                    break;
                }
            }
        }

        Image[] Imgs = TreasurePanel.GetComponentsInChildren<Image>(true);

        foreach (Image img in Imgs)
        {
            switch (img.name)
            {
                case "TreasureImg":
                {
                    TreasureInfoCon.treasure_imgs.Add(img);
                    break;
                }
                case "OffImg":
                {
                    TreasureInfoCon.treasure_offobj.Add(img.gameObject);
                    break;
                }
            }
        }

        // 익명함수 이벤트 추가(커스텀방식으로는 발동이 안됨)
        Button[] Buttons = TreasurePanel.GetComponentsInChildren<Button>(true);
        
        // Counts only TreasureButton matches, giving each treasure its own index.
        int TreasureCount = 0;

        foreach (Button button in Buttons)
        {
            switch (button.name)
            {
                case "TreasureButton":
                {
                    int TreasureIndex = TreasureCount;
                    TreasureInfoCon.treasure_buttons.Add(button);
                    button.onClick.AddListener(() => {
                        // Redraws only when the upgrade call returns true.
                        if (Static.GetInstance.GetDungeonManger().UpgreadeTreasure(TreasureIndex))
                        {
                            ShowInnerPanelSet();
                        }
                    });
                    TreasureCount++;
                    break;
                }
                default: break;
            }
        }
        
    }
    public void SetSkullText()
    {
        // Shows the player's Skull count from the record.
        SkullText.text = Static.GetInstance.PlayerC.record.Skull.ToString();            
    }

    public void ShowInnerPanelSet()
    {
        // CheckDungeonEnter runs first so that DungeonECount is current before it is shown.
        Static.GetInstance.GetDungeonManger().CheckDungeonEnter();
        SetSkullText();
        // The placeholders are swapped so text entry 52 comes first: label, then count, e.g. label
        // : 3.
        EnterText.text = string.Format("{1} : {0}", Static.GetInstance.PlayerC.record.DungeonECount, Static.GetInstance.GetTextManager().GetText(52));

        
        
        // Panels other than DUNGEON and TRASURE get no content swap or redraw.
        switch (CurrentDungeonPanel)
        {
            case UI.DUNGEONPANEL.DUNGEON:
            {
                scroll_rect.content = PanelRects[0];
               ShowDungeonPanel();
               break;
            }
            case UI.DUNGEONPANEL.TRASURE:
            {
               scroll_rect.content = PanelRects[1];
               ShowTreasurePanel();
               break;
            }
        }
    }

    public void ShowTime()
    {
        Static.GetInstance.GetDungeonManger().CheckDungeonEnter();
        // Uses the stored DUNGEON_ENTER time from the record's check times.
        System.DateTime EnterTime  = Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.DUNGEON_ENTER];

        // When IsTimeCheck is true, text entry 53 is shown; otherwise the record's string for that
        // time is shown.
        if (Static.GetInstance.PlayerC.record.IsTimeCheck(EnterTime))
        {
            EnterTimeText.text = Static.GetInstance.GetTextManager().GetText(53);    
        }
        else
        {
            EnterTimeText.text = Static.GetInstance.PlayerC.record.GetStrTimeCheck(EnterTime);    
        }

    }

    /// <summary>
    /// Refreshes content before toggling panels; PanelButtonImgs needs an entry for each element of
    /// DungeonPanels.
    /// </summary>
    public void ShowPanel(UI.DUNGEONPANEL panel)
    {
        CurrentDungeonPanel = panel;
        
        ShowInnerPanelSet();
        for (int i = 0; i < DungeonPanels.Length; i++)
        {
            if (i == (int)panel)
            {
                DungeonPanels[i].SetActive(true);
                // The selected tab gets EnableSelectButton and the others get NoneSelectButton.
                PanelButtonImgs[i].sprite = Static.GetInstance.GetDataManager().EnableSelectButton;
            }
            else
            {
                DungeonPanels[i].SetActive(false);
                PanelButtonImgs[i].sprite = Static.GetInstance.GetDataManager().NoneSelectButton;
            }
        }
    }
    
    public void ShowDungeonPanel()
    {
        for (int i =0; i < DungeonInfoCon.dungeon_names.Count; i++)
        {
            if (i < DungeonInfoCon.dungeon_offobj.Count)
            {
                // Rows up to and including DungeonAcquireCount are unlocked, e.g. a count of 1
                // clears overlays 0 and 1.
                if (Static.GetInstance.PlayerC.record.DungeonAcquireCount >= i)
                {
                    // Checking activeSelf first skips redundant SetActive calls.
                    if (DungeonInfoCon.dungeon_offobj[i].activeSelf)
                    {
                        DungeonInfoCon.dungeon_offobj[i].SetActive(false);
                    }    
                }
                else
                {
                    if (false == DungeonInfoCon.dungeon_offobj[i].activeSelf)
                    {
                        DungeonInfoCon.dungeon_offobj[i].SetActive(true);
                    }    
                }

            }
        }        
    }

    public void ShowTreasurePanel()
    {
        // The loop length comes from treasure_names, and the level for each row is read from
        // TreasureLevels.
        for (int i =0; i < TreasureInfoCon.treasure_names.Count; i++)
        {
            int level = Static.GetInstance.PlayerC.record.TreasureLevels[i];

            if (i < TreasureInfoCon.treasure_levels.Count)
            {
                // Levels at or above TREASURE_MAXLEVEL show Lv MAX.
                if (level >= DungeonManager.TREASURE_MAXLEVEL )
                {
                    TreasureInfoCon.treasure_levels[i].text = "Lv MAX";    
                    
                }
                else
                {
                    TreasureInfoCon.treasure_levels[i].text = string.Format("Lv {0}", level);
                       
                }
            }
            
            if (i < TreasureInfoCon.treasure_values.Count)
            {
                if (level <= 0) //0일때 0으로 표시되는걸 숨김
                {
                    TreasureInfoCon.treasure_values[i].text = string.Empty;
                }
                else
                {
                    // Levels above zero show the manager's value string for that level.
                    TreasureInfoCon.treasure_values[i].text = Static.GetInstance.GetDungeonManger().GetStrTreasureValue(i, level);
                }
            }
            
            if (i < TreasureInfoCon.treasure_points.Count)
            {
                // Point text is refreshed at every level, including zero.
                TreasureInfoCon.treasure_points[i].text = Static.GetInstance.GetDungeonManger().GetStrTreasurePoint(i, level);
            }
            
            int TreasureNeed = Static.GetInstance.GetDungeonManger().GetTreasureNeed(i);
            // The comparison is strict: a need of 2 unlocks only at DungeonAcquireCount 3, unlike
            // dungeon rows. treasure_offobj is indexed without a bounds check, so each name row
            // needs an overlay.
            if (Static.GetInstance.PlayerC.record.DungeonAcquireCount > TreasureNeed)
            {
                if (TreasureInfoCon.treasure_offobj[i].activeSelf)
                {
                    TreasureInfoCon.treasure_offobj[i].SetActive(false);
                }
            }
            else
            {
                if (false == TreasureInfoCon.treasure_offobj[i].activeSelf)
                {
                    TreasureInfoCon.treasure_offobj[i].SetActive(true);
                }                
            }

            
        }
    }
    
}
