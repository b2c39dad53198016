/*
 * Builds and drives a store screen with item, jewel and package panels and a row of tab buttons.
 * SetUI must run first: it walks each panel's hierarchy, sorts Images, Texts and Buttons into
 * per-panel StoreUIInfoCon lists by GameObject name, and wires click listeners that buy through
 * the store manager. SetData then fills those lists from the store manager's containers. The nth
 * collected widget of a given name is paired with enum value n, so widget order in the hierarchy
 * decides which entry each slot shows. ShowPanel switches tabs, refreshes the item panel's names,
 * descriptions and ad timers, and swaps tab-button sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreUI : MonoBehaviour
{
    /// <summary>
    /// Updated by ShowPanel for every tab except GEM_CHARG, and read by ShowInnerPanelSet to choose
    /// which panel's content to refresh.
    /// </summary>
    public UI.STOREPANEL CurrentStorePanel;



    /// <summary>
    /// Each container is empty until its Store*UI method fills it; SetData and ShowPrice index into
    /// these lists, so calling them before SetUI writes nothing.
    /// </summary>
    private StoreUIInfoCon StoreItemInfoCon = new StoreUIInfoCon();//0
    private StoreUIInfoCon StoreJewelInfoCon = new StoreUIInfoCon();//1
    private StoreUIInfoCon StorePackageInfoCon = new StoreUIInfoCon();//2

    /// <summary>
    /// Root searched by StorePanelButtonUI for the tab buttons named "PanelButton".
    /// </summary>
    public GameObject StoreButtonObj;
    /// <summary>
    /// Indexed by UI.STOREPANEL cast to int, so element order must match that enum; ShowPanel also
    /// indexes PanelButtonImgs with the same value.
    /// </summary>
    public GameObject[] StorePanels;


    /// <summary>
    /// Filled in hierarchy order by StorePanelButtonUI; ShowPanel needs at least as many entries as
    /// StorePanels, and SetData writes PanelButtonTexts[0] through [3], so four tab labels are
    /// required.
    /// </summary>
    private List<Image> PanelButtonImgs = new List<Image>();
    private List<Button> StoreButtons = new List<Button>();
    private List<Text> PanelButtonTexts = new List<Text>();

    public void SetUI()
    {
        StorePanelButtonUI();
        StorePanelItemUI();
        StoreJewelUI();
        StorePackageUI();
    }

    public void SetData()
    {
        var storeitem = Static.GetInstance.GetStoreManager().StoreItemContainer;
        for (int i = 0; i < storeitem.Count; i++)
        {
            // Slot i is read as enum value i, so the container must be keyed by STORE_ITEM values
            // 0 to Count-1.
            var enumitem = (PLAYER.STORE_ITEM)i;

            // Each write is bounds-checked separately: data entries beyond the collected widgets
            // are skipped, and widgets beyond the data keep their editor content. Item names and
            // descriptions are not set here; ShowItemPanel writes them whenever the item tab
            // opens.
            if (i < StoreItemInfoCon.store_imgs.Count)
            {
                var sprite = Static.GetInstance.GetDataManager().GetItemImgs(i);
                if (null != sprite)
                    StoreItemInfoCon.store_imgs[i].sprite = sprite;
            }
            if (i < StoreItemInfoCon.store_price_img.Count)
            {
                StoreItemInfoCon.store_price_img[i].sprite = Static.GetInstance.GetDataManager().GetCurrencyImg(storeitem[enumitem].price_type);
            }

            if (i < StoreItemInfoCon.store_prices.Count)
            {
                // Price type 3 shows text entry 87 in place of a numeric price; ShowPrice writes
                // the same entry for an ad item whose timer check passes.
                if (storeitem[enumitem].price_type == 3)
                {
                    StoreItemInfoCon.store_prices[i].text = Static.GetInstance.GetTextManager().GetText(87);
                }
                else
                {
                    StoreItemInfoCon.store_prices[i].text = storeitem[enumitem].GetStrPrice();
                }
            }

            // These tab labels are written inside the item loop, so they are set only when the
            // item container is non-empty. The fourth label is a fixed literal rather than a
            // text-manager entry.
            PanelButtonTexts[0].text = Static.GetInstance.GetTextManager().GetText(12);
            PanelButtonTexts[1].text = Static.GetInstance.GetTextManager().GetText(13);
            PanelButtonTexts[2].text = Static.GetInstance.GetTextManager().GetText(14);
            PanelButtonTexts[3].text = "충전소";

        }
        var storejwel = Static.GetInstance.GetStoreManager().StoreJewelContainer;
        for (int i = 0; i < storejwel.Count; i++)
        {

            // Jewel and package slots get name and description text here, once, because
            // ShowInnerPanelSet refreshes neither panel.
            var enumitem = (PLAYER.STORE_JEWEL)i;

            if (i < StoreJewelInfoCon.store_imgs.Count)
            {
                var sprite = Static.GetInstance.GetDataManager().GetItemJewelImgs(i);
                if (null != sprite)
                    StoreJewelInfoCon.store_imgs[i].sprite = sprite;
            }
            if (i < StoreJewelInfoCon.store_price_img.Count)
            {
                StoreJewelInfoCon.store_price_img[i].sprite = Static.GetInstance.GetDataManager().GetCurrencyImg(storejwel[enumitem].price_type);
            }
            if (i < StoreJewelInfoCon.store_names.Count)
                StoreJewelInfoCon.store_names[i].text = Static.GetInstance.GetStoreManager().GetStoreJewelName(enumitem);
            if (i < StoreJewelInfoCon.store_scripts.Count)
                StoreJewelInfoCon.store_scripts[i].text = Static.GetInstance.GetStoreManager().GetStoreJewelScript(enumitem);
            if (i < StoreJewelInfoCon.store_prices.Count)
            {
                StoreJewelInfoCon.store_prices[i].text = storejwel[enumitem].GetStrPrice();
            }
        }

        var storepackage = Static.GetInstance.GetStoreManager().StorePackageContainer;
        for (int i = 0; i < storepackage.Count; i++)
        {
            var enumitem = (PLAYER.STORE_PACKAGE)i;

            if (i < StorePackageInfoCon.store_imgs.Count)
            {
                var sprite = Static.GetInstance.GetDataManager().GetItemPackageImgs(i);
                if (null != sprite)
                    StorePackageInfoCon.store_imgs[i].sprite = sprite;
            }

            if (i < StorePackageInfoCon.store_price_img.Count)
            {
                StorePackageInfoCon.store_price_img[i].sprite = Static.GetInstance.GetDataManager().GetCurrencyImg(storepackage[enumitem].price_type);
            }
            if (i < StorePackageInfoCon.store_names.Count)
                StorePackageInfoCon.store_names[i].text = Static.GetInstance.GetStoreManager().GetStorePackageName(enumitem);
            if (i < StorePackageInfoCon.store_scripts.Count)
                StorePackageInfoCon.store_scripts[i].text = Static.GetInstance.GetStoreManager().GetStorePackageScript(enumitem);
            if (i < StorePackageInfoCon.store_prices.Count)
            {
                StorePackageInfoCon.store_prices[i].text = storepackage[enumitem].GetStrPrice();
            }
        }
    }


    public void StorePanelButtonUI()
    {

        // Passing true also collects buttons on inactive children, so the result does not depend
        // on which tabs are currently shown.
        Button[] buttons = StoreButtonObj.GetComponentsInChildren<Button>(true);

        for (int i = 0; i < buttons.Length; i++)
        {
            switch (buttons[i].name)
            {
                case "PanelButton":
                    StoreButtons.Add(buttons[i]);
                    // i counts every Button under StoreButtonObj, not only "PanelButton" matches,
                    // so the tab a button opens equals its position among all child buttons.
                    // Copying i lets each lambda keep its own value.
                    int panelIndex = i;
                    buttons[i].onClick.AddListener(() => this.ShowPanel((UI.STOREPANEL)panelIndex));
                    // Takes the first Text under the button as its label.
                    PanelButtonTexts.Add(buttons[i].gameObject.GetComponentInChildren<Text>());
                    break;
            }
        }

        // Only Images on objects named "PanelButton" are kept; these are the images whose sprites
        // ShowPanel swaps.
        Image[] imgs = StoreButtonObj.GetComponentsInChildren<Image>(true);
        foreach (var img in imgs)
        {
            switch (img.name)
            {
                case "PanelButton":
                    PanelButtonImgs.Add(img);
                    break;
            }
        }

    }

    public void StorePanelItemUI()
    {

        // Widgets are routed by exact GameObject name; other names are ignored. For example, the
        // third "PointText" found becomes store_prices[2] and shows STORE_ITEM value 2's price.
        GameObject objs = StorePanels[(int)UI.STOREPANEL.ITEM];
        Image[] imgs = objs.GetComponentsInChildren<Image>(true);

        foreach (Image img in imgs)
        {
            switch (img.name)
            {
                case "StoreImg":
                    StoreItemInfoCon.store_imgs.Add(img);
                    break;
                case "PointType":
                    StoreItemInfoCon.store_price_img.Add(img);
                    break;
            }
        }
        Text[] texts = objs.GetComponentsInChildren<Text>(true);

        foreach (Text text in texts)
        {
            switch (text.name)
            {
                case "StoreName":
                    StoreItemInfoCon.store_names.Add(text);
                    break;
                case "StoreScript":
                    StoreItemInfoCon.store_scripts.Add(text);
                    break;
                case "PointText":
                    StoreItemInfoCon.store_prices.Add(text);
                    break;
            }
        }

        Button[] buttons = objs.GetComponentsInChildren<Button>(true);
        int index = 0;
        foreach (Button button in buttons)
        {
            switch (button.name)
            {
                case "StoreButton":
                    // index counts only "StoreButton" matches, so the nth StoreButton in hierarchy
                    // order buys the nth PLAYER.STORE_ITEM. itemIndex copies it so each listener keeps
                    // its own value.
                    int itemIndex = index;
                    StoreItemInfoCon.store_buttons.Add(button);
                    // Plays the upgrade sound only when RunItemStore reports success.
                    button.onClick.AddListener(() => { if (Static.GetInstance.GetStoreManager().RunItemStore((PLAYER.STORE_ITEM)(itemIndex))) Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.UPGRADE); } );
                    index++;
                    break;
            }
        }


    }
    public void StoreJewelUI()
    {

        // Collects widgets the same way StorePanelItemUI does, but from the JEWELSTORE panel.
        GameObject objs = StorePanels[(int)UI.STOREPANEL.JEWELSTORE];

        Image[] imgs = objs.GetComponentsInChildren<Image>(true);

        foreach (Image img in imgs)
        {
            switch (img.name)
            {
                case "StoreImg":
                    StoreJewelInfoCon.store_imgs.Add(img);
                    break;
                case "PointType":
                    StoreJewelInfoCon.store_price_img.Add(img);
                    break;
            }
        }
        Text[] texts = objs.GetComponentsInChildren<Text>(true);

        foreach (Text text in texts)
        {
            switch (text.name)
            {
                case "StoreName":
                    StoreJewelInfoCon.store_names.Add(text);
                    break;
                case "StoreScript":
                    StoreJewelInfoCon.store_scripts.Add(text);
                    break;
                case "PointText":
                    StoreJewelInfoCon.store_prices.Add(text);
                    break;
            }
        }

        Button[] buttons = objs.GetComponentsInChildren<Button>(true);

        int index = 0;
        foreach (Button button in buttons)
        {
            switch (button.name)
            {
                case "StoreButton":
                    int jewelIndex = index;
                    StoreJewelInfoCon.store_buttons.Add(button);
                    // The nth "StoreButton" buys STORE_JEWEL value n; the purchase result is
                    // ignored and no sound is played.
                    button.onClick.AddListener(() => Static.GetInstance.GetStoreManager().RunJewelStore((PLAYER.STORE_JEWEL)(jewelIndex)));
                    index++;
                    break;
            }
        }

    }
    public void StorePackageUI()
    {

        // Same collection as the item and jewel panels, applied to the PACKAGE panel.
        GameObject objs = StorePanels[(int)UI.STOREPANEL.PACKAGE];
        Image[] imgs = objs.GetComponentsInChildren<Image>(true);

        foreach (Image img in imgs)
        {
            switch (img.name)
            {
                case "StoreImg":
                    StorePackageInfoCon.store_imgs.Add(img);
                    break;
                case "PointType":
                    StorePackageInfoCon.store_price_img.Add(img);
                    break;
            }
        }
        Text[] texts = objs.GetComponentsInChildren<Text>(true);

        foreach (Text text in texts)
        {
            switch (text.name)
            {
                case "StoreName":
                    StorePackageInfoCon.store_names.Add(text);
                    break;
                case "StoreScript":
                    StorePackageInfoCon.store_scripts.Add(text);
                    break;
                case "PointText":
                    StorePackageInfoCon.store_prices.Add(text);
                    break;
            }
        }

        Button[] buttons = objs.GetComponentsInChildren<Button>(true);

        int index = 0;
        foreach (Button button in buttons)
        {
            switch (button.name)
            {
                case "StoreButton":
                    int packageIndex = index;
                    StorePackageInfoCon.store_buttons.Add(button);
                    // The nth "StoreButton" buys STORE_PACKAGE value n; the purchase result is not
                    // used.
                    button.onClick.AddListener(() => Static.GetInstance.GetStoreManager().RunPackageStore((PLAYER.STORE_PACKAGE)(packageIndex)));
                    index++;
                    break;
            }
        }


    }

    /// <summary>
    /// Rewrites price labels only for the four ad items, using each one's timer from the player
    /// record. The loop is bounded by the number of collected price labels, not by the item
    /// container.
    /// </summary>
    public void ShowPrice()
    {
        for (int i = 0; i < StoreItemInfoCon.store_prices.Count; i++)
        {
            int checkindex;
            switch ((PLAYER.STORE_ITEM)i)
            {
                case PLAYER.STORE_ITEM.AD_JEWEL:
                    checkindex = (int)UI.CHECKTIME.ADS_JEWEL;
                    break;
                case PLAYER.STORE_ITEM.AD_GOLD:
                    checkindex = (int)UI.CHECKTIME.ADS_GOLD;
                    break;
                case PLAYER.STORE_ITEM.AD_SPEEDBUFF:
                    checkindex = (int)UI.CHECKTIME.ADS_SPEED;
                    break;
                case PLAYER.STORE_ITEM.AD_ATTACKBUFF:
                    checkindex = (int)UI.CHECKTIME.ADS_POWER;
                    break;
                default:
                    // Items other than the four ad entries keep the price text SetData wrote.
                    continue;
            }

            var playerrecord = Static.GetInstance.PlayerC.record;
            var checktime = playerrecord.CheckTimes[checkindex];

            // When IsTimeCheck passes, the slot shows text entry 87; otherwise it shows the time
            // string from GetStrTimeCheck.
            if (playerrecord.IsTimeCheck(checktime))
            {
                StoreItemInfoCon.store_prices[i].text = Static.GetInstance.GetTextManager().GetText(87);
            }
            else
            {
                StoreItemInfoCon.store_prices[i].text = playerrecord.GetStrTimeCheck(checktime);
            }
        }
    }

    /// <summary>
    /// Writes item names and descriptions for each container entry that has a matching slot, then
    /// refreshes the ad prices.
    /// </summary>
    void ShowItemPanel()
    {
        var data = Static.GetInstance.GetStoreManager().StoreItemContainer;
        for (int i = 0; i < data.Count; i++)
        {
            var enumid = (PLAYER.STORE_ITEM)i;
            if (i < StoreItemInfoCon.store_scripts.Count)
            {
                StoreItemInfoCon.store_scripts[i].text = Static.GetInstance.GetStoreManager().GetStoreItemScript(enumid);

            }
            if (i < StoreItemInfoCon.store_names.Count)
            {
                StoreItemInfoCon.store_names[i].text = Static.GetInstance.GetStoreManager().GetStoreItemName(enumid);
            }
        }

        ShowPrice();
    }
    void ShowJewelPanel()
    {
    }
    void ShowPackagePanel()
    {
    }

    /// <summary>
    /// Of the three panels, only ITEM has per-visit content refreshed here; jewel and package text
    /// comes from SetData alone.
    /// </summary>
    void ShowInnerPanelSet()
    {
        switch (CurrentStorePanel)
        {
            case UI.STOREPANEL.ITEM:
                ShowItemPanel();
                break;
            case UI.STOREPANEL.JEWELSTORE:
                ShowJewelPanel();
                break;
            case UI.STOREPANEL.PACKAGE:
                ShowPackagePanel();
                break;
        }
    }

    public void ShowPanel(UI.STOREPANEL panel)
    {
        // The gem-charge tab opens the offer wall through the IgaWorks service and leaves
        // CurrentStorePanel, the active panel and the tab sprites unchanged.
        if (panel == UI.STOREPANEL.GEM_CHARG)
        {
            Static.GetInstance.GetIgaWorks().ShowOfferWall();
        }
        else
        {
            CurrentStorePanel = panel;

            // Content is refreshed before the panel becomes active.
            ShowInnerPanelSet();

            for (int i = 0; i < StorePanels.Length; i++)
            {

                // Exactly one panel is active after the loop; its tab shows EnableSelectButton and
                // every other tab shows NoneSelectButton.
                if (i == (int)panel)
                {
                    StorePanels[i].SetActive(true);
                    PanelButtonImgs[i].sprite = Static.GetInstance.GetDataManager().EnableSelectButton;
                }
                else
                {
                    StorePanels[i].SetActive(false);
                    PanelButtonImgs[i].sprite = Static.GetInstance.GetDataManager().NoneSelectButton;
                }
            }
        }
    }
}
