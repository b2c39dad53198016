/*
 * Loads three store catalogues from the store JSON, items, jewel packs and packages, each keyed by
 * its enum in row order, and carries out purchase requests. Item purchases either start a rewarded
 * ad behind a per-ad time check or spend jewels for a buff or for gold sized from QuestManager's
 * enemy gold. Jewel packs and packages pass a fixed product id to the purchaser manager. The other
 * methods return localized names, descriptions or the stored entry, with an empty string or null
 * for a key that is absent.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;
using PLAYER;


/// <summary>
/// 인 게임 상점 정보
/// </summary>
public class StoreInfo {
    public string name;
    public string name_en;

    public string script;
    public string script_en;

    /// <summary>
    /// price is the amount DelJewel charges for jewel items; GetStrPrice shows it for every
    /// language except English.
    /// </summary>
    public int price_type;
    public int price;

    /// <summary>
    /// Display text used instead of price when the language is English.
    /// </summary>
    public string price_en;

    public string price_apple;
    public string price_apple_en;

    public StoreInfo() {
    }

    /// <summary>
    /// ENGLISH returns the _en field; any other language returns the default one. GetScript and
    /// GetStrPrice follow the same rule.
    /// </summary>
    public string GetName() {
        ETC.LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        if( lang == ETC.LANGUAGE.ENGLISH ) {
            return name_en;
        }

        return name;
    }
    public string GetScript() {
        ETC.LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        if( lang == ETC.LANGUAGE.ENGLISH ) {
            return script_en;
        }

        return script;
    }
    public string GetStrPrice() {
        ETC.LANGUAGE lang = Static.GetInstance.GetLanguageManager().GetCurrentLanguage();
        if( lang == ETC.LANGUAGE.ENGLISH ) {
            return price_en;
        }

        return price.ToString();
    }
}
public class StoreManager : MonoBehaviour {

    /// <summary>
    /// Keys are row indexes cast to the enum, so each catalogue's JSON order must follow its enum.
    /// </summary>
    public Dictionary<STORE_ITEM, StoreInfo> StoreItemContainer = new Dictionary<STORE_ITEM, StoreInfo>();
    public Dictionary<STORE_JEWEL, StoreInfo> StoreJewelContainer = new Dictionary<STORE_JEWEL, StoreInfo>();
    public Dictionary<STORE_PACKAGE, StoreInfo> StorePackageContainer = new Dictionary<STORE_PACKAGE, StoreInfo>();

    public StoreManager() {
    }
    public void Parser() {

        JSONArray item_array = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.STORE).GetSubName("ITEM");
        for(int i=0; i<item_array.Count; ++i) {
            StoreInfo info = new StoreInfo();

            info.name = item_array[i]["NAME"].Value;
            info.name_en = item_array[i]["NAME_EN"].Value;
            info.script = item_array[i]["SCRIPT"].Value;
            info.script_en = item_array[i]["SCRIPT_EN"].Value;
            info.price_type = item_array[i]["POINT_TYPE"].AsInt;
            info.price = item_array[i]["POINT"].AsInt;
            info.price_en = item_array[i]["POINT_EN"].Value;
            info.price_apple = item_array[i]["POINT_APPLE"].Value;
            info.price_apple_en = item_array[i]["POINT_APPLE_EN"].Value;

            // Dictionary.Add throws on a repeated key, so a second call of Parser throws here.
            StoreItemContainer.Add( (STORE_ITEM)i, info );
        }

        JSONArray jewel_array = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.STORE).GetSubName("JEWEL");
        for(int i=0; i<jewel_array.Count; ++i) {
            StoreInfo info = new StoreInfo();

            info.name = jewel_array[i]["NAME"].Value;
            info.name_en = jewel_array[i]["NAME_EN"].Value;
            info.script = jewel_array[i]["SCRIPT"].Value;
            info.script_en = jewel_array[i]["SCRIPT_EN"].Value;
            info.price_type = jewel_array[i]["POINT_TYPE"].AsInt;
            info.price = jewel_array[i]["POINT"].AsInt;
            info.price_en = jewel_array[i]["POINT_EN"].Value;
            info.price_apple = jewel_array[i]["POINT_APPLE"].Value;
            info.price_apple_en = jewel_array[i]["POINT_APPLE_EN"].Value;

            StoreJewelContainer.Add( (STORE_JEWEL)i, info );
        }

        JSONArray package_array = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.STORE).GetSubName("PACKAGE");
        for(int i=0; i<package_array.Count; ++i) {
            StoreInfo info = new StoreInfo();

            info.name = package_array[i]["NAME"].Value;
            info.name_en = package_array[i]["NAME_EN"].Value;
            info.script = package_array[i]["SCRIPT"].Value;
            info.script_en = package_array[i]["SCRIPT_EN"].Value;
            info.price_type = package_array[i]["POINT_TYPE"].AsInt;
            info.price = package_array[i]["POINT"].AsInt;
            info.price_en = package_array[i]["POINT_EN"].Value;
            info.price_apple = package_array[i]["POINT_APPLE"].Value;
            info.price_apple_en = package_array[i]["POINT_APPLE_EN"].Value;

            StorePackageContainer.Add( (STORE_PACKAGE)i, info );
        }

    }

    /// <summary>
    /// Returns true once an ad is requested or jewels are spent. For ads, the reward is left to the
    /// callback passed to ADRun. Returns false for an unknown key, a failed time check, too few
    /// jewels, or a type with no case.
    /// </summary>
    public bool RunItemStore(STORE_ITEM item_type) {
        if(!StoreItemContainer.ContainsKey(item_type)) return false;

        bool bBuy = false;

        StoreInfo buy_item = StoreItemContainer[item_type];
        switch(item_type) {
            // Each ad type is gated by its own CheckTimes entry through IsTimeCheck.
            case STORE_ITEM.AD_JEWEL : if(Static.GetInstance.PlayerC.record.IsTimeCheck(Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.ADS_JEWEL])) {
                    Static.GetInstance.GetUnityAds().ADRun(true, Static.GetInstance.GetUnityAds().OnAdsShowResultStoreItemJewel );
                    bBuy = true;
                }   break;
            case STORE_ITEM.AD_GOLD : if(Static.GetInstance.PlayerC.record.IsTimeCheck(Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.ADS_GOLD])) {
                    if( Static.GetInstance.PlayerC.record.bPayment ) { // 애드몹 보상도 유니티 애즈로 먼저
                        Static.GetInstance.GetUnityAds().ADRun(true, Static.GetInstance.GetUnityAds().OnAdsShowResultStoreItemGold );
                    }
                    else {
                        // Players who have not paid get Unity Ads when IsNonAdmob is true or after
                        // more than 4 recorded ad failures, and the AdMob rewarded video
                        // otherwise.
                        if( Static.GetInstance.PlayerC.IsNonAdmob() || Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.ADS_FAIL)>4 ) {
                            Static.GetInstance.GetUnityAds().ADRun(true, Static.GetInstance.GetUnityAds().OnAdsShowResultStoreItemGold );
                        }
                        else {
                            Static.GetInstance.GetAdmob().ShowRewardBasedVideo();
                        }
                    }
                    bBuy = true;
                }   break;

            case STORE_ITEM.AD_SPEEDBUFF : if(Static.GetInstance.PlayerC.record.IsTimeCheck(Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.ADS_SPEED]))
                {
                    Static.GetInstance.GetUnityAds().ADRun(true, Static.GetInstance.GetUnityAds().OnAdsShowResultStoreItemSpeedBuff );
                    bBuy = true;
                }   break;
            case STORE_ITEM.AD_ATTACKBUFF : if(Static.GetInstance.PlayerC.record.IsTimeCheck(Static.GetInstance.PlayerC.record.CheckTimes[(int)UI.CHECKTIME.ADS_POWER]))
                {
                    Static.GetInstance.GetUnityAds().ADRun(true, Static.GetInstance.GetUnityAds().OnAdsShowResultStoreItemAttackBuff );
                    bBuy = true;
                }   break;

            // The jewel buffs spend jewels first and apply the buff only if the charge succeeds;
            // all three pass 18000 to OnBuff.
            case STORE_ITEM.JEWEL_SPEEDBUFF :   if(Static.GetInstance.PlayerC.DelJewel(buy_item.price)) {
                                        Static.GetInstance.PlayerC.OnBuff(BUFF.SPEED_BUFF, 18000);
                                        bBuy = true;
                                    }   break;
            case STORE_ITEM.JEWEL_ATTACKBUFF : if(Static.GetInstance.PlayerC.DelJewel(buy_item.price)) {
                                        Static.GetInstance.PlayerC.OnBuff(BUFF.ATTACK_BUFF, 18000);
                                        bBuy = true;
                                    }   break;
            case STORE_ITEM.JEWEL_CRITICALBUFF : if(Static.GetInstance.PlayerC.DelJewel(buy_item.price)) {
                                         Static.GetInstance.PlayerC.OnBuff(BUFF.CRITICAL_BUFF, 18000);
                                         bBuy = true;
                                     }  break;
            case STORE_ITEM.JEWEL_GOLD1 : if(Static.GetInstance.PlayerC.DelJewel(buy_item.price)) {
                                        // The gold amount is computed at purchase time, so it
                                        // follows the current per-enemy gold.
                                        GreateValue GreateGold = Static.GetInstance.GetQuestManager().GetJewelGold1();
                                        Static.GetInstance.PlayerC.AddGold(GreateGold, true);
                                        bBuy = true;
                                    }   break;
            case STORE_ITEM.JEWEL_GOLD2 :   if(Static.GetInstance.PlayerC.DelJewel(buy_item.price)) {
                                        GreateValue GreateGold = Static.GetInstance.GetQuestManager().GetJewelGold2();
                                        Static.GetInstance.PlayerC.AddGold(GreateGold, true);
                                        bBuy = true;

                                    }   break;
        }


        return bBuy;
    }
    public bool RunJewelStore(STORE_JEWEL jewel_type) {
        switch( jewel_type ) {
            // Only starts the store purchase. The return value is always true, including for types
            // with no case, so it does not report the purchase outcome.
            case STORE_JEWEL.CASH_JEWEL1 : 	Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_jewel1000"); break;
            case STORE_JEWEL.CASH_JEWEL2 : 	Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_jewel2900"); break;		
            case STORE_JEWEL.CASH_JEWEL3 : 	Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_jewel4900");	break;
            case STORE_JEWEL.CASH_JEWEL4 : 	Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_jewel9900"); break;
            case STORE_JEWEL.CASH_JEWEL5 : 	Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_jewel19900");	break;
        }
        return true;
    }
    public bool RunPackageStore(STORE_PACKAGE package_type) {
        switch( package_type ) {
            // Same as RunJewelStore: always returns true, whatever the purchase does later.
            case STORE_PACKAGE.BUFF_PACKAGE : Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_buff");  break;
            case STORE_PACKAGE.CHOBO_PACKAGE : Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_cho");  break;
            case STORE_PACKAGE.JUNG_PACKAGE : Static.GetInstance.GetPurchaserManager().BuyProductID("archer3_jung");  break;
        }
        return true;
    }



    public string GetStoreItemName(STORE_ITEM type) {
        if(StoreItemContainer.ContainsKey(type)) {

            // While the FROG costume is on, the four ad items get text 19 appended in parentheses;
            // other items and costumes keep the plain name.
            if(Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.FROG)) {
                switch(type) {
                    case STORE_ITEM.AD_JEWEL : 
                    case STORE_ITEM.AD_GOLD :
                    case STORE_ITEM.AD_SPEEDBUFF : 
                    case STORE_ITEM.AD_ATTACKBUFF :
                        return string.Format( "{0} ({1})", StoreItemContainer[type].GetName(), Static.GetInstance.GetTextManager().GetText(19));
                    default : return StoreItemContainer[type].GetName();
                }
            }
            else {
                return StoreItemContainer[type].GetName();
            }
        }

        return string.Empty;
    }
    public string GetStoreJewelName(STORE_JEWEL type) {
        if(StoreJewelContainer.ContainsKey(type)) {
            return StoreJewelContainer[type].GetName();
        }

        return string.Empty;
    }
    public string GetStorePackageName(STORE_PACKAGE type) {
        if(StorePackageContainer.ContainsKey(type)) {
            return StorePackageContainer[type].GetName();
        }

        return string.Empty;
    }


    public string GetStoreItemScript(STORE_ITEM type) {
        if(StoreItemContainer.ContainsKey(type)) {

            // Gold offers prefix the amount computed on each call, so the text matches what
            // RunItemStore would pay at that moment.
            switch(type) {
                case STORE_ITEM.AD_GOLD : return string.Format( "{0} {1}", Static.GetInstance.GetQuestManager().GetAdsGold().ToString(), StoreItemContainer[type].GetScript()  );
                case STORE_ITEM.JEWEL_GOLD1 : return string.Format( "{0} {1}", Static.GetInstance.GetQuestManager().GetJewelGold1().ToString(), StoreItemContainer[type].GetScript()   );
                case STORE_ITEM.JEWEL_GOLD2 : return string.Format( "{0} {1}", Static.GetInstance.GetQuestManager().GetJewelGold2().ToString(), StoreItemContainer[type].GetScript()   );
                default : return StoreItemContainer[type].GetScript();
            }

        }

        return string.Empty;
    }
    public string GetStoreJewelScript(STORE_JEWEL type) {
        if(StoreJewelContainer.ContainsKey(type)) {
            return StoreJewelContainer[type].GetScript();
        }

        return string.Empty;

    }
    public string GetStorePackageScript(STORE_PACKAGE type) {
        if(StorePackageContainer.ContainsKey(type)) {
            return StorePackageContainer[type].GetScript();
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the stored StoreInfo object itself, so changes made through it affect the catalogue.
    /// </summary>
    public StoreInfo GetStoreItemInfo(STORE_ITEM type) {
        if(StoreItemContainer.ContainsKey(type)) {
            return StoreItemContainer[type];
        }

        return null;
    }
    public StoreInfo GetStoreJewelInfo(STORE_JEWEL type) {
        if(StoreJewelContainer.ContainsKey(type)) {
            return StoreJewelContainer[type];
        }

        return null;
    }
    public StoreInfo GetStorePackageInfo(STORE_PACKAGE type) {
        if(StorePackageContainer.ContainsKey(type)) {
            return StorePackageContainer[type];
        }

        return null;
    }
}
