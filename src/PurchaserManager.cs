/*
 * Sets up in-app purchasing for eight consumable products and hands out their rewards when the
 * store reports a purchase. Start calls InitializePurchasing, which registers the product IDs and
 * starts the store's asynchronous setup. OnInitialized then stores the controller and extension
 * provider in static fields, and only after that can BuyProductID start a purchase. The store
 * answers through ProcessPurchase, which maps the product ID to an index; CommonItemPurchase then
 * adds jewels, for packages also points, and three timed buffs, and queues a message in the
 * current language. RestorePurchases asks Apple platforms to replay past transactions.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using System.Collections.Generic;
using UnityEngine.Events;


public class PurchaserManager : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Static, so it is shared by every instance and kept when a component is recreated;
    /// IsInitialized needs both this and extensionProvider.
    /// </summary>
    private static IStoreController storeController;          
    private static IExtensionProvider extensionProvider; 

    /// <summary>
    /// Each ID must also be registered in InitializePurchasing and handled in ProcessPurchase, and
    /// adding one needs a new index in CommonItemPurchase.
    /// </summary>
    public const string productid_jewel1000 = "archer3_jewel1000";
    public const string productid_jewel2900 = "archer3_jewel2900";
    public const string productid_jewel4900 = "archer3_jewel4900";
    public const string productid_jewel9900 = "archer3_jewel9900";
    public const string productid_jewel19900 = "archer3_jewel19900";

    public const string productid_package_buff = "archer3_buff"; /* 버프 */
    public const string productid_package_cho = "archer3_cho"; // 초심자
    public const string productid_package_jung = "archer3_jung";

    private static Dictionary<string, int> ItemMap;


    /* Callback Var */
    private static Action<bool> callBack_OnCompleteRestorePurchases;
    /// <summary>
    /// Until the store answers, purchase attempts show the Error 1001 message.
    /// </summary>
    private void Start()
    {
        InitializePurchasing();
    }

    private bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    public void InitializePurchasing()
    {
        // Repeat calls after setup has finished do nothing; a call while setup is still pending
        // gets past this check, because the static fields are set only in OnInitialized.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(productid_jewel1000, ProductType.Consumable);
        builder.AddProduct(productid_jewel2900, ProductType.Consumable);
        builder.AddProduct(productid_jewel4900, ProductType.Consumable);
        builder.AddProduct(productid_jewel9900, ProductType.Consumable);
        builder.AddProduct(productid_jewel19900, ProductType.Consumable);
        builder.AddProduct(productid_package_buff, ProductType.Consumable);
        builder.AddProduct(productid_package_cho, ProductType.Consumable);
        builder.AddProduct(productid_package_jung, ProductType.Consumable);
        // Setup is asynchronous: the result arrives later in OnInitialized or OnInitializeFailed,
        // not as a return value.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 구매 호출
    /// </summary>
    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                // WithID returns null for an ID that was not registered, which leads to the Error
                // 1000 message.
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    // This only starts the purchase; the reward is granted later in
                    // ProcessPurchase, or OnPurchaseFailed is called instead and does nothing.
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox("아이템 구매에 실패하였습니다. Error 1000");
                }
            }
            else
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox("아이템 구매에 실패하였습니다. . Error 1001");
            }
        }
        catch (Exception e)
        {
            // An exception from the store calls is shown to the user with its message text instead
            // of propagating.
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("아이템 구매에 실패하였습니다. {0}",e.Message));
        }
    }
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // Both fields are static, so every PurchaserManager sees the store as ready from here on.
        storeController = sc;
        extensionProvider = ep;
    }

    /// <summary>
    /// The static fields stay null, so IsInitialized stays false and purchases report Error 1001
    /// until InitializePurchasing is called again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        // A consumable product has been purchased by this user.

        switch (args.purchasedProduct.definition.id)
        {
            // Each ID maps to a fixed index; for example productid_jewel4900 becomes 2, which
            // CommonItemPurchase turns into 1200 jewels.
            case productid_jewel1000: //1000
                CommonItemPurchase(0);
                break;
            case productid_jewel2900: //2900
                CommonItemPurchase(1);
                break;
            case productid_jewel4900: //4900
                CommonItemPurchase(2);
                break;
            case productid_jewel9900: //9900
                CommonItemPurchase(3);
                break;
            case productid_jewel19900: //19900
                CommonItemPurchase(4);
                break;
            case productid_package_buff:
                CommonItemPurchase(5);
                break;
            case productid_package_cho:
                CommonItemPurchase(6);
                break;
            case productid_package_jung:
                CommonItemPurchase(7);
                break;
        }
        // Returning Complete tells the store the transaction is finished so it is not delivered
        // again; an ID not in the switch grants nothing but is still completed.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

    }

    /// <summary>
    /// Only the jewel tiers 0 to 4 use this; packages build their own message that also lists
    /// points.
    /// </summary>
    public void MsgBoxGemItem(int gem)
    {
        if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
        { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[상점 구매]\n{0} 보석 아이템 지급 및 버프 지급", gem)); }
        else
        { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Purchase Products]\n received a {0}gems and effect", gem)); }
    }
   
    public void CommonItemPurchase(int index)
    {
        // This is set before the switch, so even an index that matches no case marks the record as
        // paid.
        Static.GetInstance.PlayerC.record.bPayment = true;
        switch (index)
        {
            //보석     
            case 0: //1000
                {
                    // Each jewel tier gives its jewels and the same BUFF_TIME to all three buffs;
                    // tier 0 gives 140 jewels and 3000 to each buff.
                    int GEM = 140;
                    int BUFF_TIME = 3000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    MsgBoxGemItem(GEM);
                }
                break;
            case 1: //2900
                {
                    int GEM = 500;
                    int BUFF_TIME = 12000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    MsgBoxGemItem(GEM);
                }
                break;
            case 2: //4900
                {
                    int GEM = 1200;
                    int BUFF_TIME = 24000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    MsgBoxGemItem(GEM);
                }
                break;
            case 3: //9900
                {
                    int GEM = 3000;
                    int BUFF_TIME = 54000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    MsgBoxGemItem(GEM);
                }
                break;
            case 4: //19900
                {
                    int GEM = 7000;
                    // This is the largest tier: 7000 jewels and 120000 for each buff, forty times
                    // tier 0's buff time.
                    int BUFF_TIME = 120000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    MsgBoxGemItem(GEM);
                }
                break;

            //패키지
            case 5: //버프
                {
                    // Packages add points as well as jewels; this one gives 100 jewels, 5000
                    // points and 36000 to each buff.
                    int GEM = 100;
                    int POINT = 5000;
                    int BUFF_TIME = 36000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.AddPoint(POINT, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);

                    // Messages are queued in MsgBoxManager, so they appear after any boxes already
                    // waiting.
                    if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
                    { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[상점 구매]\n버프패키지 지급\n{0} 보석, {1} 포인트 지급 및 버프 지급", GEM, POINT)); }
                    else
                    { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Purchase Products]\nEffect Package\n received a {0}gems and point{1} and effect", GEM, POINT)); }
                }
                break;
            case 6: //초심자
                {
                    // The beginner package gives 1100 jewels, 20000 points and 18000 per buff,
                    // half the buff time of the buff package above.
                    int GEM = 1100;
                    int POINT = 20000;
                    int BUFF_TIME =18000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.AddPoint(POINT, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF,BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
                    { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[상점 구매]\n초심자 패키지 지급\n{0} 보석, {1} 포인트 및 버프 지급",GEM,POINT)); }
                    else
                    { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Purchase Products]\nBeginner Package\n received a {0}gems and point{1} and effect", GEM, POINT)); }

                }
                break;
            case 7: //중급자
                {
                    // The intermediate package gives 3500 jewels, 50000 points and 54000 per buff,
                    // the same buff time as jewel tier 3.
                    int GEM = 3500;
                    int POINT = 50000;
                    int BUFF_TIME = 54000;
                    Static.GetInstance.PlayerC.AddJewel(GEM, true);
                    Static.GetInstance.PlayerC.AddPoint(POINT, true);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, BUFF_TIME);
                    Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, BUFF_TIME);
                    if(Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
                    { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[상점 구매]\n중급자 패키지 지급\n{0} 보석, {1} 포인트 및 버프 지급", GEM, POINT)); }
                    else
                    { Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Purchase Products]\nIntermediate package\n received a {0}gems and point{1} and effect", GEM, POINT)); }
                }
                break;
            // Unknown indexes grant nothing and show no message.
            default:
                break;       
        }
        return;
    }

    public void RestorePurchases()
    {
        // Without setup there is no extension provider to ask, so the call only logs and returns.
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only iOS and macOS players take this branch; every other platform just logs that restore
        // is not supported.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the result flag; the restored transactions themselves arrive
            // through ProcessPurchase and grant their rewards there.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
