/*
 * Runs the stage loop: once the start UI reports started, a coroutine ticks every 0.1 s, derives
 * the next stage state from the current state and the flags, and then either spawns one enemy from
 * the pool or steps the CamOff fade shown between stages. Parser must fill StageEnemyInfo before
 * spawning, because MonsterRegen looks up HP by CurrentStage and spawns nothing when the stage has
 * no entry. A normal stage runs waves 1 to INNER_MAX_INDEX, and the last wave is a boss. Dungeon
 * mode spawns a single enemy and then returns to the stage. Other code steers the loop through
 * SetEndFlag, SetDungeonFlag and PlayerDeadProcess.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Per-stage enemy data filled by Parser; only HP is kept.
/// </summary>
public class StageEnemyInfo
{
    public GreateValue Hp;
    public StageEnemyInfo()
    {
        Hp = new GreateValue();
    }
}

public class RegenManager : MonoBehaviour
{
    public Image CamOff;
    /// <summary>
    /// Fade phase: 0 fades in or is idle, 1 fades out, 2 means done; GetCurrentState resets 2 back
    /// to 0 when it moves to REGEN.
    /// </summary>
    int CamOff_Step;
    public Transform RegenPos;
    public Transform DungeonRegenPos;

    EnemyController regen_enemy;
    OBJ.STAGE_STATE stage_current_state;
    /// <summary>
    /// Wave inside the current stage, starting at 1. With INNER_MAX_INDEX 4, waves 1 to 3 are
    /// normal enemies, wave 4 is the boss, and 5 means the stage is over.
    /// </summary>
    int stage_inner_index;
    /// <summary>
    /// Set through SetEndFlag; the next NONE evaluation then ends the stage at once and kills the
    /// current enemy.
    /// </summary>
    bool bEndFlag;

    bool bDungeonFlag;
    /// <summary>
    /// Set on entering a dungeon so that the following stage rollover does not advance
    /// CurrentStage.
    /// </summary>
    bool bBeforeDungeonFlag;
    int DungeonIndex;


    /// <summary>
    /// Keyed by stage number; Parser uses Add, so a repeated STAGE value in the data throws.
    /// </summary>
    public Dictionary<int, StageEnemyInfo> StageEnemyInfo = new Dictionary<int, StageEnemyInfo>();
    WaitForSeconds WarlockWait = new WaitForSeconds(0.5f);
    WaitForSeconds RegenWait = new WaitForSeconds(0.1f);

    public static int INNER_MAX_INDEX = 4;
    static int STAGE_MAX = 11000;

    public List<GoldBox> RegenBoxList = new List<GoldBox>();

    public void Awake()
    {
        regen_enemy = null;
        stage_inner_index = 1;
        CamOff_Step = 0;
    }


    public void Parser()
    {
        JSONArray dataArray = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.ENEMY).GetSubName("ENEMYINFO");

        for (int i = 0; i < dataArray.Count; i++)
        {
            // Each entry supplies STAGE, HP and an HP_GRADE that is cast to the grade enum.
            int Stage = dataArray[i]["STAGE"].AsInt;
            StageEnemyInfo info = new StageEnemyInfo();

            float hp = dataArray[i]["HP"].AsFloat;
            info.Hp.SetData((ETC.GRATEVALUE_GRADE)dataArray[i]["HP_GRADE"].AsInt, hp);


            StageEnemyInfo.Add(Stage, info);
        }
    }

    public void StartLogic()
    {
        StartCoroutine(StageRegenProcessing());
    }

    public StageEnemyInfo GetStageEnemyInfo(int stage_index)
    {
        if (StageEnemyInfo.ContainsKey(stage_index))
            return StageEnemyInfo[stage_index];

        return null;
    }

    IEnumerator StageRegenProcessing()
    {
        while (true)
        {
            if (Static.GetInstance.GetUIManager().GetStartUI().IsStart())
                break;

            yield return RegenWait;
        }

        while (true)
        {
            // One state is evaluated per tick; REGEN has no case in GetCurrentState, so it falls
            // back to NONE on the next tick and each REGEN spawns exactly one enemy.
            stage_current_state = GetCurrentState();

            switch (stage_current_state)
            {
                case OBJ.STAGE_STATE.REGEN:
                    if (bDungeonFlag)
                        DungeonRegen();
                    else
                        MonsterRegen();

                    break;

                case OBJ.STAGE_STATE.STAGE_COMPLETE:
                    CameraOff();
                    break;
            }

            // Debuffs advance at the loop's 0.1 s pace for whichever enemy was spawned last.
            if (regen_enemy)
                regen_enemy.DebuffProcess();

            yield return RegenWait;
        }
    }

    public bool IsCameraOff()
    {
        return (CamOff_Step != 0);
    }

    /// <summary>
    /// Alpha moves 0.15 per tick, so reaching 1 takes 7 ticks (7 × 0.15 = 1.05), about 0.7 s. At
    /// full darkness the stage view is reset and the MAX_STAGE record and StageEnd are raised to
    /// CurrentStage.
    /// </summary>
    void CameraOff()
    {
        if (CamOff_Step == 0)
        {
            Color color = CamOff.color;
            color.a += 0.15f;
            CamOff.color = color;
            if (color.a >= 1f)
            {
                CamOff_Step = 1;
                Static.GetInstance.GetUIManager().StagePosInit();
                if (Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE)
                    < Static.GetInstance.PlayerC.record.CurrentStage)
                    Static.GetInstance.PlayerC.record.SetRecordData(PLAYER.RECORD.MAX_STAGE, Static.GetInstance.PlayerC.record.CurrentStage);

                if (Static.GetInstance.PlayerC.info.StageEnd < Static.GetInstance.PlayerC.record.CurrentStage)
                    Static.GetInstance.PlayerC.info.StageEnd = Static.GetInstance.PlayerC.record.CurrentStage;
            }
        }
        else if (CamOff_Step == 1)
        {
            Color color = CamOff.color;
            color.a -= 0.15f;
            CamOff.color = color;
            if (color.a <= 0f)
            {
                CamOff_Step = 2;
            }
        }
        
    }

    OBJ.STAGE_STATE GetCurrentState()
    {
        switch (stage_current_state)
        {
            // While the enemy lives, NONE stays NONE. Once it is dead, a normal stage spawns the
            // next wave, or completes after the boss when the index has passed the maximum.
            case OBJ.STAGE_STATE.NONE:
                if (bEndFlag)
                {
                    if (regen_enemy)
                        regen_enemy.DeadProcess(false);

                    // Pushing the index past the maximum makes the next MonsterRegen take the
                    // stage rollover branch.
                    stage_inner_index = INNER_MAX_INDEX + 1;
                    return OBJ.STAGE_STATE.STAGE_COMPLETE;
                }

                if(bDungeonFlag)
                {
                    if (regen_enemy == null || regen_enemy.IsDead())
                    {
                        // Leaving the dungeon goes through the fade. bBeforeDungeonFlag is still
                        // set, so the rollover that follows keeps CurrentStage unchanged.
                        SetDungeonFlag(false, 0);
                        return OBJ.STAGE_STATE.STAGE_COMPLETE;
                    }
                }
                else
                {
                    if (regen_enemy == null || regen_enemy.IsDead())
                    {
                        if (INNER_MAX_INDEX < stage_inner_index)
                            return OBJ.STAGE_STATE.STAGE_COMPLETE;
                        else
                            return OBJ.STAGE_STATE.REGEN;
                    }
                }
                
                break;

            case OBJ.STAGE_STATE.STAGE_COMPLETE:
                if (CamOff_Step >= 2)
                {
                    CamOff_Step = 0;
                    return OBJ.STAGE_STATE.REGEN;
                }
                else
                    return OBJ.STAGE_STATE.STAGE_COMPLETE;
        }

        return OBJ.STAGE_STATE.NONE;
    }

    public EnemyController GetRegenEnemy()
    {
        return regen_enemy;
    }

    /// <summary>
    /// Spawns the enemy for stage_inner_index. When the index has passed the maximum, it first
    /// rolls the stage over.
    /// </summary>
    void MonsterRegen()
    {
        if (INNER_MAX_INDEX < stage_inner_index)
        {
            // An early end skips the stage increment. Together with PlayerDeadProcess this replays
            // the earlier stage.
            if (!bEndFlag)
            {
                // Reaching STAGE_MAX shows the final message and triggers a revive.
                if (Static.GetInstance.PlayerC.record.CurrentStage >= STAGE_MAX)
                {
                    Static.GetInstance.GetMsgBoxManager().InsertMsgBox("준비된 모든 스테이지를 모두 클리어 하셧습니다.\n재미있게 즐겨주셔서 감사합니다.\n다음 게임을 기대해주세요\n자동으로 환생합니다.");
                    Static.GetInstance.GetReviveManager().RunRevive();
                }

                if (bBeforeDungeonFlag)
                {
                    bBeforeDungeonFlag = false;
                }
                else
                {
                    Static.GetInstance.PlayerC.record.CurrentStage++;
                    Static.GetInstance.PlayerC.record.AddRecordData(PLAYER.RECORD.ACCUM_STAGE, 1);
                }
            }

            Static.GetInstance.GetUIManager().GetReviveUI().ShowRevivePanel();
            Static.GetInstance.GetRewardManager().StageRewardCheck(Static.GetInstance.PlayerC.record.CurrentStage);
            Static.GetInstance.PlayerC.DeadInit();
            stage_inner_index = 1;
            // Stages below the BOOST_FLOOR growth value start at wave 3, so only wave 3 and the
            // boss are fought.
            if (Static.GetInstance.PlayerC.record.CurrentStage < Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.BOOST_FLOOR))
            {
                stage_inner_index = 3;
            }
            bEndFlag = false;

            //골드박스 갯수전까지만 생성
            if (Rand.RandCheck(450) && RegenBoxList.Count < 5)
            {
                GameObject obj = Static.GetInstance.GetPoolManager().GolBoxObjPool.pop();
                GoldBox goldBox = obj.GetComponent<GoldBox>();
                if(null != goldBox)
                {
                    obj.SetActive(true);
                    RegenBoxList.Add(goldBox);
                    Static.GetInstance.GetUIManager().SetGoldBoxCountText();
                }                
            }
        }

        Static.GetInstance.GetUIManager().SetStageUI();

        StageEnemyInfo s_info = GetStageEnemyInfo(Static.GetInstance.PlayerC.record.CurrentStage);
        // With no data for the stage nothing spawns. The old enemy is still null or dead, so the
        // next ticks return REGEN and retry.
        if (s_info == null)
            return;

        Static.GetInstance.PlayerC.SetDelay(PLAYER.DELAY.FIRE, 0);

       GameObject g_obj = Static.GetInstance.GetPoolManager().EnemyObjPool.pop();

       EnemyController info = g_obj.GetComponent<EnemyController>();

        // Boss HP and reward type depend on the stage number: stage 200 gives 20× HP and type 3,
        // stage 30 gives 10× and type 2, stage 37 gives 5× and type 1.
        if (stage_inner_index == INNER_MAX_INDEX)
        {
            if (Static.GetInstance.PlayerC.record.CurrentStage % 100 == 0)
            {
                info.SetHpInfo(s_info.Hp * 20f);
                info.SetRewardType(3, Static.GetInstance.PlayerC.record.CurrentStage);
            }
            else if (Static.GetInstance.PlayerC.record.CurrentStage % 10 == 0)
            {
                info.SetHpInfo(s_info.Hp * 10f);
                info.SetRewardType(2, Static.GetInstance.PlayerC.record.CurrentStage);
            }
            else
            {
                info.SetHpInfo(s_info.Hp * 5f);
                info.SetRewardType(1, Static.GetInstance.PlayerC.record.CurrentStage);
            }

            info.SetAnimation(Static.GetInstance.GetDataManager().GetRandBossEnemy());
        }
        else
        {
            info.SetHpInfo(s_info.Hp);
            info.SetRewardType(0, Static.GetInstance.PlayerC.record.CurrentStage);
            info.SetAnimation(Static.GetInstance.GetDataManager().GetRandNormalEnemy());
        }

        g_obj.transform.position = RegenPos.position;
        regen_enemy = info;

        g_obj.SetActive(true);

        Static.GetInstance.GetFriendManager().bWarlock = true;
        StartCoroutine(WarlockProcess());

        // The index is advanced after spawning, so it names the next wave; this is why the stage
        // ends only once the index exceeds the maximum.
        stage_inner_index++;
    }

    /// <summary>
    /// Spawns the single dungeon enemy at DungeonRegenPos without touching stage_inner_index. Its
    /// death ends the dungeon in GetCurrentState.
    /// </summary>
    void DungeonRegen()
    {
        bEndFlag = false;
        Static.GetInstance.GetUIManager().SetStageUI();

        DungeonInfo info = Static.GetInstance.GetDungeonManger().GetDungeonInfo(DungeonIndex);
        if (info == null)
            return;

        Static.GetInstance.PlayerC.SetDelay(PLAYER.DELAY.FIRE, 0);

        GameObject g_obj = Static.GetInstance.GetPoolManager().EnemyObjPool.pop();

        EnemyController enemy_info = g_obj.GetComponent<EnemyController>();

        enemy_info.SetHpInfo(info.Hp);
        enemy_info.SetRewardType(0, Static.GetInstance.PlayerC.record.CurrentStage);
        enemy_info.SetAnimation(Static.GetInstance.GetDataManager().GetDungeonEnemy(DungeonIndex));

        g_obj.transform.position = DungeonRegenPos.position;
        regen_enemy = enemy_info;

        g_obj.SetActive(true);
        enemy_info.bDungeon = true;
        enemy_info.DungeonIndex = DungeonIndex;

        Static.GetInstance.GetFriendManager().bWarlock = true;
        StartCoroutine(WarlockProcess());
    }

    /// <summary>
    /// Time.timeScale scales the wait length, which WaitForSeconds then measures in scaled time.
    /// The warlock action runs only when that friend's level is above 0.
    /// </summary>
    IEnumerator WarlockProcess()
    {
        yield return new WaitForSeconds(0.5f * Time.timeScale);

        if (Static.GetInstance.PlayerC.record.FriendLevels[(int)PLAYER.FRIEND_TYPE.WARLOCK] > 0)
            Static.GetInstance.PlayerC.info.FriendFun[(int)PLAYER.FRIEND_TYPE.WARLOCK]();
    }

    public int GetInnerIndex()
    {
        return stage_inner_index;
    }

    public void SetEndFlag()
    {
        bEndFlag = true;
    }

    /// <summary>
    /// Entering a dungeon sets bBeforeDungeonFlag; leaving does not clear it, because the rollover
    /// in MonsterRegen does.
    /// </summary>
    public void SetDungeonFlag(bool bDungeon, int DIndex = 0)
    {
        bDungeonFlag = bDungeon;
        DungeonIndex = DIndex;
        if (bDungeon)
            bBeforeDungeonFlag = true;

        Static.GetInstance.PlayerC.SetAttack();
    }

    public bool GetDungeonFlag()
    {
        return bDungeonFlag;
    }

    public int GetDungeonIndex()
    {
        return DungeonIndex;
    }

    /// <summary>
    /// In a dungeon, death drops dungeon mode and clears bBeforeDungeonFlag. On a normal stage it
    /// lowers CurrentStage and sets the boss wave index. The forced end then skips the increment,
    /// so dying on stage 57 resumes at stage 56 from wave 1.
    /// </summary>
    public void PlayerDeadProcess()
    {
        if(GetDungeonFlag())
        {
            SetDungeonFlag(false, 0);
            bBeforeDungeonFlag = false;
        } else
        {
            Static.GetInstance.PlayerC.record.CurrentStage--;
            stage_inner_index = INNER_MAX_INDEX;
        }
        
        SetEndFlag();

    }
}
