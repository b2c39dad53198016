/*
 * Links the offerwall plugin's client-reward flow to the player's gem balance. Awake initialises
 * the plugin before Start opens a session, and closing the offerwall asks for pending rewards.
 * Each reward's amount is recorded by key before the reward is confirmed, and the confirmation
 * result decides whether gems are added. setAdpopcornRewardDelegate must be called to wire the
 * reward callbacks, and the user id is registered once before any offerwall opens.
 */
using UnityEngine;
using System.Collections.Generic;
using IgaworksUnityAOS;

public class Igaworks : MonoBehaviour {

    bool bRegistId;

    /// <summary>
    /// Amounts reported for each reward key, waiting for the confirmation callback that pays them
    /// out.
    /// </summary>
    Dictionary<string, int> BeforeRewardContainer = new Dictionary<string, int>();

    void Awake()
    {
        IgaworksUnityPluginAOS.InitPlugin();
    }

    void Start()
    {
        IgaworksUnityPluginAOS.Common.startSession();
        IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();

        IgaworksUnityPluginAOS.OnClosedOfferwallPage = mOnClosedOfferwall;
    }

    public void setAdpopcornRewardDelegate()
    {
        IgaworksUnityPluginAOS.Adpopcorn.setClientRewardEventListener();

        //*** ClientReward 처리에 대한 delegate 함수 등록 *****************
        IgaworksUnityPluginAOS.OnGetRewardInfo = mOnGetRewardInfo;
        IgaworksUnityPluginAOS.OnDidGiveRewardItemRequestResult = mOnDidGiveRewardItemRequestResult;
    }

    public void RegistId()
    {
        if (bRegistId == false)
        {
            // The Google id is preferred; when it is empty, the player's unique key identifies the
            // user instead.
            if (Static.GetInstance.PlayerC.info.GoogleId != string.Empty)
            {
                IgaworksUnityPluginAOS.Common.setUserId(Static.GetInstance.PlayerC.info.GoogleId);
            }
            else
            {
                IgaworksUnityPluginAOS.Common.setUserId(Static.GetInstance.PlayerC.record.UniqueKey);
            }
            bRegistId = true;
        }
    }

    public void ShowOfferWall()
    {
        RegistId();
        IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
    }

    public void ShowDialogOfferWall()
    {
        RegistId();
        IgaworksUnityPluginAOS.Adpopcorn.openDialogTypeOfferwall();
    }

    private void mOnClosedOfferwall()
    {
        IgaworksUnityPluginAOS.Adpopcorn.getClientPendingRewardItems();
    }

    //Client Reward 처리에 대한 delegate 함수 구현 //

    private void mOnGetRewardInfo(string campaignkey, string campaignname, string quantity, string cv, string rewardkey)
    {
        // int.Parse throws on a quantity that is not a whole number, and in that case the reward
        // is not confirmed.
        int    amount = int.Parse(quantity);

        // If a key repeats, the first amount recorded for it is kept.
        if (BeforeRewardContainer.ContainsKey(rewardkey) == false)
        {
            BeforeRewardContainer.Add(rewardkey, amount);
        }

        IgaworksUnityPluginAOS.Adpopcorn.didGiveRewardItem(cv, rewardkey);
    }

    private void mOnDidGiveRewardItemRequestResult(bool isSuccess, string rewardkey)
    {
        if (isSuccess == false)
        {
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(89));
        }
        else
        {
            // When the player's record does not accept the key, a message is shown and no gems are
            // paid.
            if (Static.GetInstance.PlayerC.AddIGARewardKey(rewardkey) == false)
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(88));
            }
            else
            {
                // A confirmed key whose amount was never recorded here pays nothing.
                if (BeforeRewardContainer.ContainsKey(rewardkey) == true)
                {
                    int AddJewel = BeforeRewardContainer[rewardkey];
                    Static.GetInstance.PlayerC.AddJewel(AddJewel, true);

                    if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
                    {
                        Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[충전소]\n보석 지급 {0}", AddJewel));
                    }
                    else
                    {
                        Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Charging station]\nGet Gem {0}", AddJewel));
                    }
                }
            }
        }
    }
}
