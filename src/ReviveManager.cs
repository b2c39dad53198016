/*
 * Handles rebirth. ReviveCheck allows it only from stage 100 and at least 20 minutes after the
 * last ReviveTime, preferring server time over the local clock. RunRevive and RunJewelRevive
 * convert the stage reached into points, reset the player through ReviveInit, award the points,
 * and finally stamp ReviveTime through ReviveRun, which starts the next cooldown.
 */
using UnityEngine;


//환생
public class ReviveManager : MonoBehaviour
{
    //revive
    static private float RevivePointExponent = 1.73f;

    /// <summary>
    /// Adds the REVIVE_LOAD bonus to the current stage, then adds (that total − 100) raised to
    /// 1.73. For stage 150 with a bonus of 10, that is 160 + 60^1.73 ≈ 160 + 1191, or about 1351.
    /// The stage-100 gate checks the raw stage only.
    /// </summary>
    public int GetRevivePoint()
    {
        int ReviveLoadValue = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.REVIVE_LOAD);
        int Revive =  Static.GetInstance.PlayerC.record.CurrentStage + ReviveLoadValue;
        if(Static.GetInstance.PlayerC.record.CurrentStage < 100)
        {
            return 0;
        }

        int dist = Revive-100;
        return (int)(Revive + Mathf.Pow(dist,RevivePointExponent));
    }

    public bool ReviveCheck()
    {
        if(Static.GetInstance.PlayerC.record.CurrentStage < 100)
        {
            return false;
        }
        
        if(Static.GetInstance.GetNetworkManager().IsServerTimeOn() == true)
        {
            // A non-negative delta means the 20-minute window has not yet passed. The message
            // shows the remaining minutes and seconds.
            System.TimeSpan delta = Static.GetInstance.PlayerC.record.ReviveTime.AddMinutes(20) - Static.GetInstance.GetNetworkManager().GetServerTime();
            if(delta.TotalSeconds >= 0)
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("환생 후 20분간 환생 할 수 없습니다.\n{0:00}:{1:00} 남음",delta.Minutes,delta.Seconds));
                return false;
            }   
        }
        else
        {    
            System.TimeSpan delta = Static.GetInstance.PlayerC.record.ReviveTime.AddMinutes(20) - System.DateTime.Now;
            if(delta.TotalSeconds >= 0)
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("환생 후 20분간 환생 할 수 없습니다.\n{0:00}:{1:00} 남음",delta.Minutes,delta.Seconds));
                return false;
            }   
        }

        return true;
    }

    /// <summary>
    /// Records the moment of rebirth, which ReviveCheck measures its cooldown against.
    /// </summary>
    public void ReviveRun()
    {
        if(Static.GetInstance.GetNetworkManager().IsServerTimeOn() == true)
        {
            Static.GetInstance.PlayerC.record.ReviveTime = Static.GetInstance.GetNetworkManager().GetServerTime();
        }
        else
        {
            Static.GetInstance.PlayerC.record.ReviveTime = System.DateTime.Now;
        }
    }

    public void RunRevive()
    {        
        if(false == ReviveCheck()){return;}

        Static.GetInstance.GetMygps().SendBoardScore(EGPGS.BOARD.PLAYTIME, Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.PLAYTIME));
        Static.GetInstance.GetMygps().SendBoardScore(EGPGS.BOARD.MAX_STAGE, Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE));

        int training_value = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.TRAINING);

        int revivePoint = GetRevivePoint();
        Static.GetInstance.PlayerC.record.AddRecordData(PLAYER.RECORD.REVIVE_COUNT,1);

        // Training adds 0.1% per point of its growth value. For example, 1000 revive points with a
        // training value of 50 gives 1050. This is computed before ReviveInit, so it uses the
        // record as it stood before the reset.
        int point = (int)(revivePoint + revivePoint * 0.001f * training_value);
        
        //dataReset
        Static.GetInstance.PlayerC.ReviveInit();
        Static.GetInstance.PlayerC.AddPoint(point, false);

        Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.REVIVE);
        Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[환생]\n포인트 {0}을 지급받았습니다.",point));

        int quest_clear_count = Static.GetInstance.PlayerC.record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.ETERNAL] ;
        // Each ETERNAL level pre-sets two quest entries to level 5. For example, ETERNAL 3 sets
        // entries 0–5, and QuestAcquireCount is raised to at least 5.
        for(int i = 0; i < quest_clear_count*2;i++)
        {
            Static.GetInstance.PlayerC.record.QuestLevels[i] = 5;
            if(Static.GetInstance.PlayerC.record.QuestAcquireCount < i)
            {
                Static.GetInstance.PlayerC.record.QuestAcquireCount = i;
            }
        }
        Static.GetInstance.GetUIManager().GetQuestUI().InitBeforeLevel();
        
       
       //data save
        ReviveRun();
    }

    /// <summary>
    /// Costs 300 jewels and awards double points, but skips the ETERNAL quest pre-setting that
    /// RunRevive performs.
    /// </summary>
    public void RunJewelRevive()
    {
        if(false == ReviveCheck()){return;}

        if(Static.GetInstance.PlayerC.DelJewel(300) == true)
        {
            Static.GetInstance.GetMygps().SendBoardScore(EGPGS.BOARD.PLAYTIME, Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.PLAYTIME));
            Static.GetInstance.GetMygps().SendBoardScore(EGPGS.BOARD.MAX_STAGE, Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE));
            
            int training_value = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.TRAINING);

            int revivePoint = GetRevivePoint();
            Static.GetInstance.PlayerC.record.AddRecordData(PLAYER.RECORD.REVIVE_COUNT,1);
       
            int point = (int)(revivePoint + revivePoint * 0.001f * training_value);
            
            //dataReset
            Static.GetInstance.PlayerC.ReviveInit();
            Static.GetInstance.PlayerC.AddPoint(point*2, false);

            Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.REVIVE);
            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[환생]\n포인트 {0}을 지급받았습니다.",point * 2));

            //data save
            ReviveRun();
        }
    }
}
