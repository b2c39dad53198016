/*
 * Shows Unity Ads videos and pays in-game rewards through result callbacks. ADRun allows one
 * request at a time. Its coroutine checks three times, half a second apart, whether an ad is
 * ready, and if none is shown it grants up to FREE_ADS_COUNT free completions a day by calling the
 * callback with Finished. Each OnAdsShowResult handler pays gold, jewels or a buff on Finished or
 * Skipped, logs an analytics event and sets a server-time cooldown for that item. The FROG costume
 * raises each reward by 1.2.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class UnityAds : MonoBehaviour
{
    /// <summary>
    /// Set when a request starts and cleared when its coroutine ends; a call made in between shows
    /// text 61 and returns false.
    /// </summary>
    bool bRunAd = false;
    public static int need_jewel = 10;
    /// <summary>
    /// Daily cap on free completions granted when no ad could be shown.
    /// </summary>
    public static int FREE_ADS_COUNT = 15;

    // Use this for initialization
    void Start () {
        //ID 등록
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

    /// <summary>
    /// Returning true means an attempt has started, not that an ad was shown; the outcome arrives
    /// later through action.
    /// </summary>
    public bool ADRun(bool isreward, Action<ShowResult> action)
    {
        if (bRunAd)
        {
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
                string.Format(Static.GetInstance.GetTextManager().GetText(61)));
            return false;
        }

        bRunAd = true;
        StartCoroutine(RunUnityAds(isreward, action));
        return true;
    }

    System.Collections.IEnumerator RunUnityAds(bool isreward, Action<ShowResult> action)
    {
        bool bRun = false;

        // A request with no ready ad ends after three checks, about 1.5 s.
        for (int i = 0; i < 3; i++)
        {
            //광고 성공
            if (Advertisement.IsReady())
            {
                //광고 표시
                ShowOptions options = new ShowOptions();
                options.resultCallback = action;

                //유료 보상 결재 무료화
                if (Static.GetInstance.PlayerC.record.bPayment)
                {
                    Advertisement.Show("video", options);
                }
                else 
                {
                    if (isreward)
                    {
                        Advertisement.Show("rewardedVideo", options);
                    }
                    else
                    {
                        Advertisement.Show("video", options);
                    }
                }
                // bRunAd is released right after Show is called, while the ad may still be
                // playing.
                bRun = true;
                break;
            }
            yield return new WaitForSeconds(0.5f);
        }

        if (!bRun)
        {
            //실패시 15번 무료 처리
            if (Static.GetInstance.PlayerC.record.DailyDatas[(int)PlayerController.RecordInfo.EDailyDatas.FREE_ADS] < FREE_ADS_COUNT)
            {
                Static.GetInstance.PlayerC.record.DailyDatas[(int)PlayerController.RecordInfo.EDailyDatas.FREE_ADS]++;

                action(ShowResult.Finished);

                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
                    string.Format("{2}\n{1} {3} ({0}/{1})",
                    Static.GetInstance.PlayerC.record.DailyDatas[(int)PlayerController.RecordInfo.EDailyDatas.FREE_ADS], FREE_ADS_COUNT,
                    Static.GetInstance.GetTextManager().GetText(62),
                    Static.GetInstance.GetTextManager().GetText(63)));
            }
            else
            {
                // The cap is reached, so only text 62 is shown and the callback is never invoked.
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(
                    string.Format(Static.GetInstance.GetTextManager().GetText(62)));
            }
            
        }

        bRunAd = false;
    }

    public void AdsAddJewel()
    {
        // The upper bound is exclusive, so this gives 10 to 12 jewels; with FROG, 12 becomes 14
        // (14.4 truncated).
        int rand = UnityEngine.Random.Range(10, 13);
        if (Static.GetInstance.GetCostumeManager().
            IsCostumeOn(PLAYER.COSTUME.FROG))
        {
            rand = ((int)(rand * 1.2f));
        }

        Static.GetInstance.PlayerC.AddJewel(rand, true);
    }

    public void OnAdsShowResultStoreItemJewel(ShowResult result)
    {
        if ((result == ShowResult.Finished) ||
            (result == ShowResult.Skipped))
        {//성공 보상

            AdsAddJewel();

            // The jewel offer is locked for 10 minutes of server time.
            Static.GetInstance.PlayerC.
                record.CheckTimes[(int)UI.CHECKTIME.ADS_JEWEL] = Static.GetInstance.
                GetNetworkManager().GetServerTime().
                AddMinutes(10);

            Analytics.CustomEvent("Ads", new System.Collections.Generic.Dictionary<string, object>() { { "Type", 1 } });
        }

    }

    public void AdsAddGold()
    {
        // With FROG the gold is scaled by 1.2. The handler then locks this offer for 4 minutes.
        GreateValue gold = Static.GetInstance.GetQuestManager().GetAdsGold();
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.FROG))
        {
            Static.GetInstance.PlayerC.AddGold(gold * 1.2f, true);
        }
        else
        {
            Static.GetInstance.PlayerC.AddGold(gold, true);
        }
    }

    public void OnAdsShowResultStoreItemGold(ShowResult result)
    {
        if ((result == ShowResult.Finished) ||
            (result == ShowResult.Skipped))
        {//성공 보상

            AdsAddGold();

            Static.GetInstance.PlayerC.
                record.CheckTimes[(int)UI.CHECKTIME.ADS_GOLD] = Static.GetInstance.
                GetNetworkManager().GetServerTime().
                AddMinutes(4);

            Analytics.CustomEvent("Ads", new System.Collections.Generic.Dictionary<string, object>() { { "Type", 2 } });
        }

    }

    public void AdsSpeedBuff()
    {
        // Gives an amount from 3000 to 6000 inclusive; with FROG, 6000 becomes 7200.
        int rand = UnityEngine.Random.Range(3000, 6001);
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.FROG))
        {
            rand = ((int)(rand * 1.2f));
        }

        Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.SPEED_BUFF,
            rand);

        // The cooldown is set here rather than in the handler, so any direct call of AdsSpeedBuff
        // also starts the 10-minute lock.
        Static.GetInstance.PlayerC.
                record.CheckTimes[(int)UI.CHECKTIME.ADS_SPEED] = Static.GetInstance.
                GetNetworkManager().GetServerTime().
                AddMinutes(10);

    }

    public void OnAdsShowResultStoreItemSpeedBuff(ShowResult result)
    {
        if ((result == ShowResult.Finished) ||
            (result == ShowResult.Skipped))
        {//성공 보상

            AdsSpeedBuff();

            Analytics.CustomEvent("Ads", new System.Collections.Generic.Dictionary<string, object>() { { "Type", 3 } });
        }

    }

    public void AdsAttackBuff()
    {
        int rand = UnityEngine.Random.Range(3000, 6001);
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.FROG))
        {
            rand = ((int)(rand * 1.2f));
        }

        Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF,
            rand);

        // As with the speed buff, the 10-minute attack-buff cooldown is set inside the helper.
        Static.GetInstance.PlayerC.
                record.CheckTimes[(int)UI.CHECKTIME.ADS_POWER] = Static.GetInstance.
                GetNetworkManager().GetServerTime().
                AddMinutes(10);
    }

    public void OnAdsShowResultStoreItemAttackBuff(ShowResult result)
    {
        if ((result == ShowResult.Finished) ||
            (result == ShowResult.Skipped))
        {//성공 보상

            AdsAttackBuff();

            Analytics.CustomEvent("Ads", new System.Collections.Generic.Dictionary<string, object>() { { "Type", 4 } });
        }

    }
}
