/*
 * Drives the player archer: it fires pooled arrows at the current enemy, counts down buff, helper
 * and fire timers, and computes attack, fire delay and critical chance from weapon, growth,
 * costume, skill and treasure values held by other managers. Persistent state sits in the
 * serializable RecordInfo, which Save.SaveInfo writes on a 30-second loop and after jewel, point
 * and skull changes. Start launches coroutines that tick in real time by scaling each wait by
 * Time.timeScale. A copy instance (bCopy) runs only the fire loop and, after DataCopy, shares the
 * main player's record and info objects. On resume, AutoStageClear or BoosterStageClear advance
 * stages in bulk and pay out rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IgaworksUnityAOS;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Serializable save record for one player; after DataCopy the main controller and its copy
    /// hold the same instance. Arrays are sized from enum MAX members, so an enum value cast to int
    /// addresses its slot directly.
    /// </summary>
    [Serializable]
    public class RecordInfo
    {
        public bool bPayment;
        public int CurrentStage;
        public int WeaponAcquireCount;
        public int WeaponEquipIndex;
        public int QuestAcquireCount;
        public int CurrentDay;
        // 랭킹 추가
        public int BugReward;
        public int RewardVersion;
        /// <summary>
        /// Running total of points earned; AddPoint raises it together with Point, while DelPoint
        /// lowers only Point, so this total never falls when points are spent.
        /// </summary>
        internal long RecordPoint;
        // 랭킹 추가
        public long Point;
        public long Skull;
        public int Jewel;
        public int RewardStage;
        public int SkillPoint;
        public int CostumeIndex;
        public bool bNaver;
        // 던전 사용 필드
        public int DungeonECount;
        public int DEMaxCount;
        public int DungeonAcquireCount;
        // 언어 추가
        public int Language;
        // 서버 시간 적용 유무 추가
        public bool bOnServerTime;
        // 마지막 접속 시간(자동사냥 시간 계산시)
        public DateTime LastConnectTime;
        public DateTime CloudLoadTime;
        // 부활 기본시간 체크
        public DateTime ReviveTime;
        // 인앱 결제 클라우드 고유 키
        public string UniqueKey;
        // IGA 리워드 키
        public string IGARewardKey;

        // 각 시스템별 저장 정보
        internal int[] WeaponLevels = new int[(int)WEAPON.WEAPON_TYPE.MAX];
        internal int[] QuestLevels = new int[(int)PLAYER.DATA.MAX_QUEST_COUNT];
        /// <summary>
        /// Cooldowns indexed by PLAYER.DELAY and counted in ticks of DelayCheckProcess; 0 means
        /// ready (see IsDelay).
        /// </summary>
        internal int[] Delays = new int[3];
        internal int[] FriendLevels = new int[5];
        internal int[] GrowthLevels = new int[(int)PLAYER.GROWTH_TYPE.MAX];
        /// <summary>
        /// Remaining buff time per PLAYER.BUFF in tenths of a real second: BuffCheck subtracts 1
        /// every 0.1 s, and OnBuff caps the value at 300000, which is 30000 seconds.
        /// </summary>
        internal int[] PlayerBuffs = new int[3];
        /// <summary>
        /// Per-helper countdown, also in 0.1-second steps, before the helper's action runs;
        /// BuffCheck does not count down the WARLOCK slot.
        /// </summary>
        internal int[] FriendDelays = new int[5];
        /// <summary>
        /// Set when a helper's countdown reaches 0 and cleared once its FriendFun reports success;
        /// see BuffCheck.
        /// </summary>
        internal bool[] FriendRunCheck = new bool[5];
        internal int[] SkillLevels = new int[(int)SKILL.TYPE.MAX];
        internal int[] CostumeLevels = new int[(int)PLAYER.COSTUME.MAX];
        internal int[] TreasureLevels = new int[(int)PLAYER.TREASURE.MAX];
        // 기록 데이터
        internal int[] RecordDatas = new int[(int)PLAYER.RECORD.MAX];
        internal int[] SoundValue = new int[(int)PLAYER.SOUNDOPTION.MAX];
        internal bool[] SoundMute = new bool[(int)PLAYER.SOUNDOPTION.MAX];
        internal int[] DailyDatas = new int[2];
        // DailyDatas index: today's free ads, seconds played today
        public enum EDailyDatas { FREE_ADS, CONNECT_TIME }
        internal bool[] ConnectEvents = new bool[(int)EVENT.CONNECT_EVENT.MAX];

        // 저장된 타입 체크 
        internal bool[] CouponEnable = new bool[(int)EVENT.COUPON_INDEX.MAX];

        // 체크 타임 저장 인덱스
        internal DateTime[] CheckTimes = new DateTime[(int)UI.CHECKTIME.MAX];
        //가변 저장 데이터
        internal DateTime[] QuestDateTimes = new DateTime[(int)PLAYER.DATA.MAX_QUEST_COUNT];
        internal int[] QuestSetSecTime = new int[(int)PLAYER.DATA.MAX_QUEST_COUNT];

        /// <summary>
        /// Current gold as a StoreGV; AddGold also adds to RecordGold, and DelGold succeeds only
        /// when Delete reports enough.
        /// </summary>
        internal StoreGV Gold = new StoreGV();
        /// <summary>
        /// Attack power, rebuilt from zero by SetAttack; ArrowFire multiplies its CurrentGValue for
        /// each arrow.
        /// </summary>
        internal StoreGV Attack = new StoreGV();

        //계승용 데이터 적용
        internal StoreGV CopyAttack = new StoreGV();

        //총 획득한 골드
        internal StoreGV RecordGold = new StoreGV();
        // 최고 공격력
        internal StoreGV BestAttack = new StoreGV();
        

        /// <summary>
        /// Returns true once the server clock has reached the given time (difference zero or less).
        /// Without server time it reports false, so a timed check cannot pass on the local clock.
        /// </summary>
        public bool IsTimeCheck(DateTime time)
        {
            if (false == Static.GetInstance.GetNetworkManager().IsServerTimeOn())
            {
                return false;
            }

            TimeSpan Span;

            Span = time - Static.GetInstance.GetNetworkManager().GetServerTime();

            if (Span.TotalSeconds <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats only the minutes and seconds parts of the remaining span, dropping hours, so 1 h
        /// 5 min 3 s shows as 05:03.
        /// </summary>
        public string GetStrTimeCheck(DateTime time)
        {
            TimeSpan Span = time - Static.GetInstance.GetNetworkManager().GetServerTime();

            return string.Format("{0:00}:{1:00}", Span.Minutes, Span.Seconds);
        }

        /// <summary>
        /// Indexes RecordDatas directly; an index outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetRecordData(PLAYER.RECORD rtype)
        {
            return RecordDatas[(int)rtype];
        }
        
        /// <summary>
        /// An index at or past the array length is ignored instead of throwing.
        /// </summary>
        public void SetRecordData(PLAYER.RECORD rtype, int value)
        {
            int i = (int)rtype;

            if (i >= RecordDatas.Length)
            {
                return;
            }

            RecordDatas[i] = value;
        }

        /// <summary>
        /// Adds to the stored value and skips indexes past the end in the same way; PLAYTIME grows
        /// by 1 per second through this method.
        /// </summary>
        public void AddRecordData(PLAYER.RECORD rtype, int value)
        {
            int i = (int)rtype;

            if (i >= RecordDatas.Length)
            {
                return;
            }

            RecordDatas[i] += value;
        }



    }

   
    /// <summary>
    /// Save data for this player; DataCopy points a copy's field at the main player's instance.
    /// </summary>
    public RecordInfo record;

    /// <summary>
    /// Handler run when a buff turns on or off; BuffSet assigns the speed-buff pair.
    /// </summary>
    public delegate void BuffFun();

    /// <summary>
    /// Helper action; returning true tells BuffCheck that the action ran and that its countdown may
    /// restart.
    /// </summary>
    public delegate bool FriendFun();

    /// <summary>
    /// Runtime settings and handler tables kept outside RecordInfo; DataCopy also shares this
    /// object with the copy.
    /// </summary>
    [Serializable]
    public class Info
    {
        public string GoogleId;
        public int BaseFireDelay;
        public int MinFireDelay;
        /// <summary>
        /// Current fire cooldown in fire-loop ticks, derived by SetFireDelay from BaseFireDelay and
        /// never set below MinFireDelay.
        /// </summary>
        public int FireDelay;
        public int BaseCriticalPer;
        /// <summary>
        /// Chance passed to Rand.RandCheck in IsCritical, set by SetCriticalPer.
        /// </summary>
        public int CriticalPer;
        public float AttackRange;
        /// <summary>
        /// Number of DeadCount calls since DeadInit, compared against DEADCOUNT.
        /// </summary>
        public int DeadCount;
        public int StageEnd;
        public bool bOption;
        internal BuffFun[] buffon = new BuffFun[3];
        internal BuffFun[] buffoff = new BuffFun[3];
        /// <summary>
        /// One helper action per friend slot. BuffCheck calls these without a null check, so each
        /// owned slot other than WARLOCK needs a handler.
        /// </summary>
        internal FriendFun[] FriendFun = new FriendFun[5];
        //인앱결제 스케일에서 사용할 중복 체크용 아이디 컨테이너
        public HashSet<string> IgaRewardKeyContainer = new HashSet<string>();
    }

    /// <summary>
    /// MAX_STAGE record at or above which SaveProcess also saves to the cloud on every fourth pass.
    /// </summary>
    public static int AUTOSTAGE_SAVE = 300;
    /// <summary>
    /// DeadCount calls allowed before the player is killed; the countdown shows (DEADCOUNT −
    /// DeadCount) × 0.1 seconds, so 100 reads as 10.0 seconds.
    /// </summary>
    private static int DEADCOUNT = 100;

    /// <summary>
    /// A single 0.1 s wait object, reused while DelayCheckProcess waits for the start screen.
    /// </summary>
    WaitForSeconds SecWait = new WaitForSeconds(0.1f);

    public Info info;

    public Transform FirePos;
    public Transform ViewPos;
    public Animator PlayerHandAnim;
    public Animator PlayerLegAnim;

    //대기시간이 지난 반칙,치팅시 표시될 오브젝트
    public GameObject DeadMsgObj;

    //대기시간이 지난 반칙,치팅시 표시될 텍스트
    public Text DeadMsgText;

    /// <summary>
    /// Child renderers found by name in Awake and re-skinned by SetCostumData.
    /// </summary>
    SpriteRenderer HeadSpriteRender;
    SpriteRenderer BodySpriteRender;
    SpriteRenderer LeftHandSpriteRender;
    SpriteRenderer CapeSpriteRender;

    /// <summary>
    /// Last run state sent to the leg animator and the helpers, so FireProcess pushes only changes.
    /// </summary>
    bool bMove = false;
    /// <summary>
    /// Marks the copy player: it runs only the fire loop, takes its damage from CopyAttack and is
    /// skipped by both stage-advance methods.
    /// </summary>
    public bool bCopy = false;
    /// <summary>
    /// Armed in Start for the main player and cleared by AutoStageClear or BoosterStageClear, so a
    /// completed offline advance is not repeated until Start runs again.
    /// </summary>
    bool bAutoStage = false;
    /// <summary>
    /// Collects SpriteRenderers, including those on inactive children, and keeps the ones named
    /// Body, Head, LeftHand and Cape; if two children share a name, the later one in the array
    /// wins. StageEnd is reset here, before any coroutine starts.
    /// </summary>
    public void Awake()
    {
        SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < sr.Length; i++)
        {
            switch (sr[i].name)
            {
                case "Body":
                    BodySpriteRender = sr[i];
                    break;
                case "Head":
                    HeadSpriteRender = sr[i];
                    break;

                case "LeftHand":
                    LeftHandSpriteRender = sr[i];
                    break;

                case "Cape":
                    CapeSpriteRender = sr[i];
                    break;
            }
        }

        info.StageEnd = 0;
    }

    // Use this for initialization
    public void Start()
    {
        // The copy needs only the firing loop; the main player also saves, counts seconds and arms
        // the offline stage advance.
        if (bCopy)
        {
            StartCoroutine(DelayCheckProcess());
        }
        else
        {
            StartCoroutine(SaveProcess());
            StartCoroutine(DelayCheckProcess());
            StartCoroutine(TimeScaleSecCheckProcess());
            bAutoStage = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Saves before asking and again on confirm, so a cancelled quit still keeps the latest
        // state. Only the frame the key goes down asks, so a held key asks once.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Save.SaveInfo(Static.GetInstance.PlayerC);
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(Static.GetInstance.GetTextManager().GetText(64), OBJ.MSGBOX_TYPE.YES_NO,
                () =>
                {
                    IgaworksUnityPluginAOS.Common.endSession();
                    Save.SaveInfo(Static.GetInstance.PlayerC);
                    Application.Quit();
                }, null);

            }
        }
    }

    /// <summary>
    /// Starts the same coroutines as Start but leaves bAutoStage alone, so restarting the loops
    /// does not grant another offline advance.
    /// </summary>
    public void StartThread()
    {
        if (bCopy)
        {
            StartCoroutine(DelayCheckProcess());
        }
        else
        {
            StartCoroutine(SaveProcess());
            StartCoroutine(DelayCheckProcess());
            StartCoroutine(TimeScaleSecCheckProcess());
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so multiplying by Time.timeScale makes each pass about 30
    /// real seconds whether or not the speed buff is on; at 2.2 the wait is 66 scaled seconds. The
    /// scale is read only when each wait is created.
    /// </summary>
    IEnumerator SaveProcess()
    {
        
        ulong count = 0;
        while (true)
        {
            yield return new WaitForSeconds(30f * Time.timeScale);
            Save.SaveInfo(this);

            ++count;

            // On every fourth pass, about every two minutes, the cloud save runs (only past
            // AUTOSTAGE_SAVE) and a forced garbage collection follows.
            if( count % 4 == 0 )
            {
                if( record.GetRecordData(PLAYER.RECORD.MAX_STAGE) >= AUTOSTAGE_SAVE)
                {
                    Static.GetInstance.GetMygps().SaveToCloud();
                }
                System.GC.Collect();
            }

        }
    }

    /// <summary>
    /// Polls every 0.1 s until the start screen reports started, then drives cooldowns and firing.
    /// </summary>
    IEnumerator DelayCheckProcess()
    {
        while (true)
        {
            if( Static.GetInstance.GetUIManager().GetStartUI().IsStart() )
            {
                break;
            }

            yield return SecWait;
        }
        
        while (true)
        {
            // Cooldowns tick before FireProcess reads them. A shot sets FIRE to FireDelay, for
            // example 3, and the next shot comes on the third tick after it, when the count
            // reaches 0.
            DelayCheck();

            FireProcess();

            // The loop asks for 0.01 real seconds, but a coroutine resumes at most once per frame,
            // so below 100 frames per second it runs about once per frame.
            yield return new WaitForSeconds(0.01f * Time.timeScale);
        }
        
    }

    /// <summary>
    /// 텀을 1로만들어 종속적으로 시간을 세기
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeScaleSecCheckProcess()
    {
        int count = 0;
        while (true)
        {
            // Buff and helper timers drop by one each 0.1 real second; the wait is scaled the same
            // way as in SaveProcess.
            BuffCheck();

            
            yield return new WaitForSeconds(0.1f * Time.timeScale);

            ++count;

            // Every 10 ticks, about one real second, adds a second to the lifetime PLAYTIME record
            // and to today's CONNECT_TIME.
            if(count % 10 == 0)
            {
                record.AddRecordData(PLAYER.RECORD.PLAYTIME, 1);
                ++Static.GetInstance.PlayerC.record.DailyDatas[(int)RecordInfo.EDailyDatas.CONNECT_TIME];
            }
        }
    }

    /// <summary>
    /// Only SPEED_BUFF has on/off handlers here; other buff slots stay null and are skipped. This
    /// re-applies the time scale from the saved buff timers, for example after loading.
    /// </summary>
    public void BuffSet()
    {
        info.buffon[(int)PLAYER.BUFF.SPEED_BUFF] = delegate(){
            Time.timeScale = 2.2f;
        };

        info.buffoff[(int)PLAYER.BUFF.SPEED_BUFF] = delegate(){
            Time.timeScale = 1.0f;
        };


        for (int buf_index = 0; buf_index < record.PlayerBuffs.Length; buf_index++)
        {
            if (record.PlayerBuffs[buf_index] > 0)
            {
                if (null != info.buffon[buf_index])
                {
                    info.buffon[buf_index]();
                }
            }
            else
            {
                if (null != info.buffoff[buf_index])
                {
                    info.buffoff[buf_index]();
                }
            }
        }

        Static.GetInstance.GetUIManager().ShowPlayerBuff();
    }

    /// <summary>
    /// 유물(더블타임)시 SEC 시간 누적이 시간따라 흐르지 않아 이를 보완하기 위한 처리
    /// </summary>
    public void FriendTimeSet()
    {
        // Only helpers that are owned and still counting get a fresh full time from the friend
        // manager; a helper at 0 is left to BuffCheck's run/restart cycle. The FRIENDSHIP halving
        // from BuffCheck is not applied here.
        for (int fri_index = 0; fri_index < record.FriendDelays.Length; fri_index++)
        {
            if(record.FriendLevels[fri_index] > 0 && record.FriendDelays[fri_index] > 0)
            {
                record.FriendDelays[fri_index] = Static.GetInstance.GetFriendManager().GetFriendTime((PLAYER.FRIEND_TYPE)fri_index);
            }

        }
       
    }

    /// <summary>
    /// A buff is on while its remaining tick count is above zero.
    /// </summary>
    public bool IsBuff(PLAYER.BUFF buff_type)
    {
        if (record.PlayerBuffs[(int)buff_type] > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Damage multiplier while ATTACK_BUFF is on: 5, or 10 with the RAP costume.
    /// </summary>
    public float GetAttackBuffValue()
    {
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.RAP) == true)
        {
            return 10f;
        }
        return 5f;
    }

    /// <summary>
    /// Adds time to a buff instead of replacing it, so 200 ticks on top of 100 leaves 300. The
    /// total is capped at 300000, the on-handler runs on every call, and the change is saved at
    /// once.
    /// </summary>
    public void OnBuff(PLAYER.BUFF buff_type, int value)
    {
        int buff_index = (int)buff_type;
        record.PlayerBuffs[buff_index] += value;

        if (record.PlayerBuffs[buff_index] > 300000)
        {
            record.PlayerBuffs[buff_index] = 300000;
        }
        Static.GetInstance.GetSoundManager().OneShotPlayerSound(SOUND.PLAYER.POWERUP);

        if (null != info.buffon[buff_index])
        {
            info.buffon[buff_index]();
        }

		Save.SaveInfo(this);
    }

    public void BuffCheck()
    {
        for (int buf_index = 0; buf_index < record.PlayerBuffs.Length; buf_index++)
        {
            // A buff's off-handler fires only on the tick its count goes from 1 to 0, so a slot
            // already at zero never runs it again.
            if (record.PlayerBuffs[buf_index] > 0)
            {
                --record.PlayerBuffs[buf_index];
                if (record.PlayerBuffs[buf_index] == 0)
                {
                    if (null != info.buffoff[buf_index])
                    {
                        info.buffoff[buf_index]();
                    }
                }
            }
        }

        // Each owned helper cycles through three steps: count down to 0 and set RunCheck; call its
        // FriendFun on each tick until it returns true; then reload the countdown on the following
        // tick.
        for (int fri_index = 0; fri_index < record.FriendDelays.Length; fri_index++)
        {
            // WARLOCK's countdown is not run in this loop.
            if (fri_index == (int)PLAYER.FRIEND_TYPE.WARLOCK)
            {
                continue;
            }
            if (record.FriendLevels[fri_index] > 0)
            {
                if (record.FriendDelays[fri_index] > 0)
                {
                    --record.FriendDelays[fri_index];
                    if (record.FriendDelays[fri_index] == 0)
                    {
                        record.FriendRunCheck[fri_index] = true;
                    }
                }
                else
                {
                    if (record.FriendRunCheck[fri_index] == true)
                    {
                        if (info.FriendFun[fri_index]() == true)
                        {
                            record.FriendRunCheck[fri_index] = false;
                        }
                    }
                    else
                    {
                        // While the FRIENDSHIP skill runs, the reload is halved by integer
                        // division, so 51 ticks become 25.
                        int time = Static.GetInstance.GetFriendManager().GetFriendTime((PLAYER.FRIEND_TYPE)fri_index);
                        if (Static.GetInstance.GetSkillManager().IsSkillRun(SKILL.TYPE.FRIENDSHIP))
                        {
                            time /= 2;
                        }
                        record.FriendDelays[fri_index] = time;
                    }
                }

            }
        }

    }

    /// <summary>
    /// Counts each cooldown down to 0 and stops there; a cooldown is ready only when it is exactly
    /// 0.
    /// </summary>
    public void DelayCheck()
    {
        for (int del_index = 0; del_index < record.Delays.Length; del_index++)
        {
            if (record.Delays[del_index] > 0)
            {
                --record.Delays[del_index];
            }
        }
    }

    /// <summary>
    /// True means the cooldown has finished, not that it is still running.
    /// </summary>
    public bool IsDelay(PLAYER.DELAY delay_type)
    {
        if (record.Delays[(int)delay_type] == 0)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Overwrites the remaining count, so a running cooldown is restarted instead of extended.
    /// </summary>
    public void SetDelay(PLAYER.DELAY delay_type, int value)
    {
        record.Delays[(int)delay_type] = value;
    }

    /// <summary>
    /// Measures from the main player's position (PlayerC), even when called on the copy. No living
    /// enemy counts as out of range, and a distance exactly equal to AttackRange still counts as in
    /// range.
    /// </summary>
    public bool RangeCheck()
    {
        EnemyController target = Static.GetInstance.GetRegenManager().GetRegenEnemy();

        if (null == target || target.IsDead())
        {
            return false;
        }

        Vector3 range_value = Static.GetInstance.PlayerC.transform.position - target.transform.position;

        // 공격범위 보다 멀리 있다.
        if (info.AttackRange < range_value.magnitude)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Bonus for an enemy inside range: 1 at or beyond AttackRange, rising as the gap closes. With
    /// range 5, distance 2, a COWARD value of 50 and no BEE costume, addper = 3/4.2 ≈ 0.714 and the
    /// result is 1 + 50 × 0.01 × 0.714 ≈ 1.36; BEE multiplies the bonus part by 1.5.
    /// </summary>
    public float GetCowardValue()
    {
        EnemyController target = Static.GetInstance.GetRegenManager().GetRegenEnemy();

        if (null == target || target.IsDead())
        {
            return 1;
        }

        Vector3 range_value = Static.GetInstance.PlayerC.transform.position - target.transform.position;

        float dis_value = range_value.magnitude;
        // 공격범위 보다 멀리 있다.
        if (info.AttackRange <= dis_value)
        {
            return 1;
        }

        float add_value = info.AttackRange - dis_value;

        // 공격 범위에 따른 높이 값
        const float cowardInfoValue = 0.8f;

        // The 0.8 offset makes the bonus reach full strength once the enemy is within 0.8 units;
        // any closer is clamped to 1.
        float addper = add_value / (info.AttackRange - cowardInfoValue);
        if (addper > 1.0f)
        {
            addper = 1.0f;
        }

        float beeCostumeValue = 1f;
        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.BEE))
        {
            beeCostumeValue = 1.5f;
        }

        return 1 + Static.GetInstance.GetSkillManager().GetSkillValue(SKILL.TYPE.COWARD) * 0.01f * addper * beeCostumeValue;
        
    }

    /// <summary>
    /// The run state changes only on transitions. Out of range, the player starts running once and
    /// returns without touching the fire cooldown; back in range, running stops and an arrow fires
    /// when the cooldown is ready.
    /// </summary>
    public void FireProcess()
    {
        if (!RangeCheck())
        {
            if( bMove == false )
            {
                bMove = true;
                PlayerLegAnim.SetBool("bRun", bMove);
                Static.GetInstance.GetFriendManager().MovementFriend(bMove);
            }
           
            return;
        }

        if (bMove == true)
        {
            bMove = false;
            PlayerLegAnim.SetBool("bRun", bMove);
            Static.GetInstance.GetFriendManager().MovementFriend(bMove);
        }

        if (IsDelay(PLAYER.DELAY.FIRE))
        {
            // The cooldown is set before the arrows go out, so all arrows of one volley share a
            // single cooldown.
            SetDelay(PLAYER.DELAY.FIRE, info.FireDelay);

            // DOUBLE_SHOT fires two arrows 0.1 units above and below the fire point, or three at
            // +0.15, 0 and −0.15 with the ELF costume; each arrow rolls its own critical.
            if (Static.GetInstance.GetSkillManager().IsSkillRun(SKILL.TYPE.DOUBLE_SHOT))
            {
                if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.ELF))
                {
                    ArrowFire(0.15f);
                    ArrowFire(0);
                    ArrowFire(-0.15f);
                }
                else
                {
                    // 더분샷 발포(2발)
                    ArrowFire(0.1f);
                    ArrowFire(-0.1f);
                }
            }
            else
            {
                ArrowFire();
            }
     
        }
    }

    /// <summary>
    /// A tap fires with a fixed 10-tick cooldown kept apart from FIRE, so taps add shots to the
    /// automatic ones; it does not change the run animation.
    /// </summary>
    public void ClickFireProcess()
    {
        if (!RangeCheck())
        {
            return;
        }

        if (IsDelay(PLAYER.DELAY.CLICK_FIRE))
        {
            SetDelay(PLAYER.DELAY.CLICK_FIRE, 10);

            if (Static.GetInstance.GetSkillManager().IsSkillRun(SKILL.TYPE.DOUBLE_SHOT))
            {
                if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.ELF))
                {
                    ArrowFire(0.15f);
                    ArrowFire(0);
                    ArrowFire(-0.15f);
                }
                else
                {
                    // 더분샷 발포(2발)
                    ArrowFire(0.1f);
                    ArrowFire(-0.1f);
                }
            }
            else
            {
                ArrowFire();
            }
        }
    }

    /// <summary>
    /// Critical damage multiplier: a base of 2.5 plus the skill and treasure additions, for example
    /// 2.5 + 0.5 + 1 = 4.
    /// </summary>
    public float GetCriticalSkillAdd()
    {
        float bv = 2.5f;
        float sillv = Static.GetInstance.GetSkillManager().GetSkillCriticalAddValue();
        float addv = (float)Static.GetInstance.GetDungeonManger().GetTreasureCriticalAddValue();

        return bv + sillv + addv;
    }


    /// <summary>
    /// Takes an arrow from the pool and sets its damage from the attack value. The multiplier
    /// starts at 1, becomes 5 or 10 under ATTACK_BUFF, and is then multiplied by the coward bonus.
    /// On a critical it is also multiplied by the critical multiplier, and by 1.3 with ARCHERY:
    /// attack 100, buff 5, coward 1.2 and critical 2.5 give 100 × 2.5 × 6 = 1500. An empty pool
    /// fires nothing.
    /// </summary>
    public void ArrowFire(float pos_up = 0)
    {
        float value = 1;

        OBJ.FIREOBJ_TYPE qtype = OBJ.FIREOBJ_TYPE.NORMAL_ARROW;
        GameObject obj = Static.GetInstance.GetPoolManager().GetFireObjPool(qtype).pop();

        if (obj)
        {
            Arrow arrow = obj.GetComponent<Arrow>();
            PoolObject pool_obj = obj.GetComponent<PoolObject>();

            arrow.EffectType = this.GetPlayerArrowEffect();
            
            arrow.FireType = qtype;

            if (IsBuff(PLAYER.BUFF.ATTACK_BUFF))
            {
                value = Static.GetInstance.PlayerC.GetAttackBuffValue();
            }

            value *= GetCowardValue();
            if (IsCritical())
            {
                float archeryCostumeValue = 1f;
                if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.ARCHERY))
                {
                    archeryCostumeValue = 1.3f;
                }

                float skll_cv = GetCriticalSkillAdd();

                // The copy takes its damage from CopyAttack, which DataCopy sets as a percentage
                // of the main attack.
                if( bCopy )
                {
                    arrow.ArrowAttack = record.CopyAttack.CurrentGValue * (skll_cv * value * archeryCostumeValue);
                }
                else
                {
                    arrow.ArrowAttack = record.Attack.CurrentGValue * (skll_cv * value * archeryCostumeValue);
                }
                
                arrow.bCritical = true;
            }
            else
            {
                if (bCopy)
                {
                    arrow.ArrowAttack = record.CopyAttack.CurrentGValue * value;
                }
                else
                {
                    arrow.ArrowAttack = record.Attack.CurrentGValue * value;
                }
                
                arrow.bCritical = false;
            }

            Static.GetInstance.GetSoundManager().OneShotPlayerSound(SOUND.PLAYER.ARROW);
            arrow.SetSprite(Static.GetInstance.GetDataManager().GetArrowImg(record.WeaponEquipIndex));

            // The pooled object is enabled before Shot places and launches it.
            obj.SetActive(true);

            if (arrow)
            {
                arrow.Shot(FirePos.position + Vector3.up * pos_up, 0f);
                PlayerHandAnim.SetTrigger("Fire");
            }

            // The callback handed to Run sends the arrow back through ReturnObj when the pool
            // object invokes it.
            if (pool_obj)
            {
                pool_obj.Run(delegate(GameObject expired_obj)
                {
                    expired_obj.GetComponent<Arrow>().ReturnObj();
                });
            }
        }
    }

    /// <summary>
    /// Full new-game reset: clears gold and the quest, helper, growth, skill, record and costume
    /// levels; leaves only the first weapon at level 1; rebuilds attack; sets both sound volumes to
    /// 10; and picks Korean or English from the system language before saving. Jewel, Point and
    /// Skull are not touched.
    /// </summary>
    public void Init()
    {
        record.Gold.Init();
        // Gold restarts with its first value slot set to 11, and ViewCheck is called after that
        // direct write.
        record.Gold.GValues[0] = 11;
        record.Gold.ViewCheck();

        // 획득창에 표시된 퀘스트로 보여지는 항목들 제거
        record.QuestAcquireCount = 0;

        for (int quest_index = 0; quest_index < record.QuestLevels.Length; ++quest_index)
        {
            record.QuestLevels[quest_index] = 0;
        }

        //친구 초기화
        for (int friend_index = 0; friend_index < record.FriendLevels.Length; ++friend_index)
        {
            record.FriendLevels[friend_index] = 0;
        }

        // 성장 초기화
        for (int grow_index = 0; grow_index < record.GrowthLevels.Length; ++grow_index)
        {
            record.GrowthLevels[grow_index] = 0;
        }

        // 스킬 초기화
        for (int skill_index = 0; skill_index < record.SkillLevels.Length; ++skill_index)
        {
            record.SkillLevels[skill_index] = 0;
        }

        // 기록 초기화
        for (int rec_index = 0; rec_index < record.RecordDatas.Length; ++rec_index)
        {
            record.RecordDatas[rec_index] = 0;
        }


        // 코스튬 초기화
        for (int cos_index = 0; cos_index < record.CostumeLevels.Length; ++cos_index)
        {
            record.CostumeLevels[cos_index] = 0;
        }

        record.bPayment = false;
        record.CurrentStage = 1;
        record.WeaponAcquireCount = 0;
        record.WeaponEquipIndex = 0;
        record.WeaponLevels[0] = 1;

        for (int weapon_index = 1; weapon_index < record.WeaponLevels.Length; ++weapon_index)
        {
            record.WeaponLevels[weapon_index] = 0;
        }

        record.RewardStage = 0;

        // SetAttack must come after the weapon arrays are reset, because it reads
        // WeaponAcquireCount and WeaponLevels.
        SetAttack();
        Static.GetInstance.GetUIManager().AllUpperUI();
        Static.GetInstance.GetRegenManager().SetEndFlag();
        Static.GetInstance.GetQuestManager().MakeEnemyGold();

        record.RecordGold.Init();
        record.BestAttack.Init();

        Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.OTHER] = 10;
        Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.BGM] = 10;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                Static.GetInstance.GetLanguageManager().LanguageChange(ETC.LANGUAGE.KOREAN);
                break;
            // Any language other than Korean falls back to English and also sets bOption.
            default:
                Static.GetInstance.GetLanguageManager().LanguageChange(ETC.LANGUAGE.ENGLISH);
                info.bOption = true;
                break;
        }

		Save.SaveInfo(this);
    }

    /// <summary>
    /// 계승(부활) 초기화 부분은 게임 중에 저장된 골드 재화 외의 요소는 또한
    /// 모두 club에 저장후 init 하므로 레코드 이상의 부분은 저장할 필요가 없다.
    /// </summary>
    public void ReviveInit()
    {
        // Unlike Init, this keeps helper, growth, skill, record and costume levels, payment state,
        // RewardStage, sound settings, RecordGold and BestAttack; only gold, quests, stage and
        // weapons restart, and nothing is saved here.
        info.StageEnd = 0;
        record.Gold.Init();
        record.Gold.GValues[0] = 11;
        record.Gold.ViewCheck();

        // 획득창에 표시된 퀘스트로 보여지는 항목들 제거
        record.QuestAcquireCount = 0;

        for (int quest_index = 0; quest_index < record.QuestLevels.Length; ++quest_index)
        {
            record.QuestLevels[quest_index] = 0;
        }
        
        record.CurrentStage = 1;
        record.WeaponAcquireCount = 0;
        record.WeaponEquipIndex = 0;
        record.WeaponLevels[0] = 1;

        for (int weapon_index = 1; weapon_index < record.WeaponLevels.Length; ++weapon_index)
        {
            record.WeaponLevels[weapon_index] = 0;
        }

        SetAttack();
        Static.GetInstance.GetUIManager().AllUpperUI();
        Static.GetInstance.GetRegenManager().SetEndFlag();
        Static.GetInstance.GetQuestManager().MakeEnemyGold();
    }


    /// <summary>
    /// Rebuilds Attack from zero. The weapon row is chosen by WeaponAcquireCount, not
    /// WeaponEquipIndex, at its stored level; if that count has reached the weapon count or no data
    /// comes back, Attack stays at its reset value. Each Add uses the already-updated
    /// CurrentGValue, so the steps compound. When a value is built, BestAttack is raised if it is
    /// exceeded and the copy's attack is refreshed.
    /// </summary>
    public void SetAttack()
    {
        record.Attack.Init();

        if (record.WeaponAcquireCount < (int)WEAPON.WEAPON_TYPE.MAX)
        {
            int wv = record.WeaponLevels[record.WeaponAcquireCount];
            GreateValue wdata = Static.GetInstance.GetWeaponManager().GetWeaponAttack(record.WeaponAcquireCount, wv);
            if (wdata == null)
            {
                return;
            }

            int SAttack = record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.POWER_UP];
            int SAttack2 = record.GrowthLevels[(int)PLAYER.GROWTH_TYPE.PT_POWER_UP];
            
            // In a dungeon, attack follows the best stage. MAX_STAGE 4500 gives 4500/300 = 15, so
            // weapon row 1 at level 1 + 5 = 6, scaled by 1 + 0.1×4500 + 0.1×POWER_UP level +
            // 0.2×PT_POWER_UP level, and by 1.5 with MARINE.
            if (Static.GetInstance.GetRegenManager().GetDungeonFlag())
            {
                int stageVa = record.GetRecordData(PLAYER.RECORD.MAX_STAGE);
                float marineCostumeValue = 1f;
                if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.MARINE))
                {
                    marineCostumeValue = 1.5f;
                }
                int Gettedstage = stageVa / 300;
                int weaponIndex = (Gettedstage / 10);
                int levelIndex = (Gettedstage % 10);

                wdata = Static.GetInstance.GetWeaponManager().GetWeaponAttack(weaponIndex, 1 + levelIndex) * ((1f + 0.1f * stageVa + 0.1f * SAttack + 0.2f * SAttack2) * marineCostumeValue);

                float pvalue = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.POWER_UP) / 1000f;
                float pvalue2 = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.PT_POWER_UP) / 1000f;

                float pvalueper = 1 + pvalue;

                // The growth fraction (value/1000) comes first, then the PT growth bonus times 1.3
                // with GENERAL, then a final doubling when the current value is added to itself.
                record.Attack.Add(wdata * pvalueper);

                float generalCostValue = 1f;
                if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.GENERAL))
                {
                    generalCostValue = 1.3f;
                }

                record.Attack.Add(record.Attack.CurrentGValue * pvalue2 * generalCostValue);

                record.Attack.Add(record.Attack.CurrentGValue);

                Static.GetInstance.GetUIManager().SetAttackUI();

                if(record.BestAttack.CurrentGValue < record.Attack.CurrentGValue)
                {
                    record.BestAttack.Init();
                    record.BestAttack.Add(record.Attack.CurrentGValue);
                }

            }
            else
            {
                float pvalue = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.POWER_UP) / 1000f;
                double redClockValue = Static.GetInstance.GetDungeonManger().GetClockData(PLAYER.TREASURE.RED_CLOCK) / 100d;
                float pvalue2 = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.PT_POWER_UP) / 1000f;

                double pvalueper = 1 + pvalue + redClockValue;

                record.Attack.Add(wdata * pvalueper);

                float generalCostValue = 1f;
                if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.GENERAL))
                {
                    generalCostValue = 1.3f;
                }

                // Adds the current value times 1 or 1.3, so this step multiplies by 2 or 2.3; the
                // next line doubles the result again.
                record.Attack.Add(record.Attack.CurrentGValue * generalCostValue);

                record.Attack.Add(record.Attack.CurrentGValue);

                // Integer division runs before the float conversion: a POWER_UP level of 1100
                // gives 100/20 + 1 = 6, and any level below 1020 ends at 1 after the clamp.
                float mAT = (SAttack - 1000) / 20 + 1;
                float mAT2 = (SAttack2 - 200) / 10 + 1;

                if (mAT < 1)
                {
                    mAT = 1;
                }

                if (mAT2 < 1)
                {
                    mAT2 = 1;
                }
                
                // Growth levels scale attack along a power curve. POWER_UP adds level^1.8 × 0.1 ×
                // mAT times the current value, so level 10 adds about 6.3 times it; PT_POWER_UP
                // then adds its growth fraction × level^1.8 × mAT2 times that result.
                record.Attack.Add(record.Attack.CurrentGValue * (Mathf.Pow(SAttack, 1.8f) * 0.1f * mAT));
                record.Attack.Add(record.Attack.CurrentGValue * (pvalue2 * Mathf.Pow(SAttack2, 1.8f) * mAT2));
                Static.GetInstance.GetUIManager().SetAttackUI();

                if (record.BestAttack.CurrentGValue < record.Attack.CurrentGValue)
                {
                    record.BestAttack.Init();
                    record.BestAttack.Add(record.Attack.CurrentGValue);
                }
            }
            
            // Refreshes PlayerCopy from PlayerC, whichever instance ran SetAttack.
            Static.GetInstance.PlayerC.DataCopy(Static.GetInstance.PlayerCopy);
        }
    }

    /// <summary>
    /// The fire cooldown in ticks is BaseFireDelay minus the attack-speed growth, floored at
    /// MinFireDelay: base 100 with growth 30 gives 70, and growth 95 with a minimum of 10 gives 10.
    /// </summary>
    public void SetFireDelay()
    {
        info.FireDelay = info.BaseFireDelay - Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.ATTACKSPEED_UP);

        if (info.FireDelay < info.MinFireDelay)
        {
            info.FireDelay = info.MinFireDelay;
        }
    }

    /// <summary>
    /// Critical chance is the base plus critical growth, and the SKELETON costume adds a flat 100
    /// on top; no upper clamp is applied here.
    /// </summary>
    public void SetCriticalPer()
    {
        info.CriticalPer = info.BaseCriticalPer + Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.CRITICAL_UP);

        if (Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.SKELETON))
        {
            info.CriticalPer += 100;
        }
    }

    /// <summary>
    /// CRITICAL_BUFF makes every arrow critical without a roll; otherwise Rand.RandCheck decides
    /// from CriticalPer.
    /// </summary>
    public bool IsCritical()
    {
        if (IsBuff(PLAYER.BUFF.CRITICAL_BUFF))
        {
            return true;
        }

        if (Rand.RandCheck(info.CriticalPer))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recomputes all derived stats in one pass; SetAttack also refreshes the copy.
    /// </summary>
    public void MakeStat()
    {
        SetAttack();
        SetFireDelay();
        SetCriticalPer();
        MakeSkillPoint();
    }
    /// <summary>
    /// Only a copy is changed. It receives the same RecordInfo and Info objects, not copies of
    /// them, so levels, buffs and cooldowns changed on either side are seen by both. CopyAttack is
    /// COPY_CHAR percent of the main attack: attack 1000 with a skill value of 30 gives 300.
    /// </summary>
    public void DataCopy(PlayerController targer)
    {
        if (targer.bCopy == true)
        {
            targer.record = this.record;
            targer.info = this.info;
            targer.record.CopyAttack.Init();
            int skillv = Static.GetInstance.GetSkillManager().GetSkillValue(SKILL.TYPE.COPY_CHAR);
            targer.record.CopyAttack.Add(record.Attack.CurrentGValue * 0.01f * skillv);
        }
    }

    /// <summary>
    /// Skill points earned are one per 50 best stages, minus the levels already spent, floored at
    /// 0: MAX_STAGE 1234 gives 24, and skill levels of 10 and 5 leave 9.
    /// </summary>
    public void MakeSkillPoint()
    {
        int sastage = record.GetRecordData(PLAYER.RECORD.MAX_STAGE) / 50;

        // 초기화된 스킬포인트 재계산
        foreach (int sv in record.SkillLevels)
        {
            sastage -= sv;
        }

        if (sastage < 0)
        {
            sastage = 0;
        }

        record.SkillPoint = sastage;
    }

    /// <summary>
    /// Only the quest and weapon panels show gold; other panels are left alone.
    /// </summary>
    public void ChangeGoldShowPanel()
    {
        switch (Static.GetInstance.GetUIManager().CurrentPanel)
        {
            case UI.PANEL.QUEST:
                Static.GetInstance.GetUIManager().GetQuestUI().ShowGoldData();
                break;
            case UI.PANEL.WEAPON:
                 Static.GetInstance.GetUIManager().GetWeaponUI().ShowGoldData();
                 break;
        }
    }

    /// <summary>
    /// Adds to both the spendable gold and the lifetime RecordGold, then refreshes the gold display
    /// and any open panel that shows it. Unlike the jewel and point methods, it does not save.
    /// </summary>
    public void AddGold(GreateValue g, bool bview = false)
    {
        record.Gold.Add(g);
        record.RecordGold.Add(g);
        Static.GetInstance.GetUIManager().SetGoldUI();

        if (bview)
        {
            Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.GOLD, string.Format("+{0}", g.ToString()), ViewPos.position, Color.yellow);
        }
        ChangeGoldShowPanel();
    }

    /// <summary>
    /// StoreGV.Delete decides whether there is enough; on failure neither the gold nor the UI is
    /// changed here.
    /// </summary>
    public bool DelGold(GreateValue g)
    {
        if( record.Gold.Delete(g) )
        {
            Static.GetInstance.GetUIManager().SetGoldUI();
            ChangeGoldShowPanel();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Negative amounts are ignored, and a zero still refreshes the UI and saves. Earned jewels
    /// also go into the ACCUM_JEWEL record, and each call saves at once.
    /// </summary>
    public void AddJewel(int add, bool bview = false)
    {
        if (add < 0)
        {
            return;
        }
        record.Jewel += add; 
        Static.GetInstance.PlayerC.record.AddRecordData(PLAYER.RECORD.ACCUM_JEWEL, add);
        Static.GetInstance.GetUIManager().SetJewelUI();

        if (bview)
        {
            Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.JEWEL, string.Format("+{0}", add.ToString()), ViewPos.position, Color.yellow);
        }

        Save.SaveInfo(this);
    }

    /// <summary>
    /// Refuses negative amounts and amounts above the balance, so the balance cannot go below zero;
    /// spending 5 from a balance of 3 returns false and changes nothing.
    /// </summary>
    public bool DelJewel(int del)
    {
        if (del < 0)
        {
			return false;
        }
        if (record.Jewel < del)
        {
            return false;
        }

        record.Jewel -= del;
        Static.GetInstance.GetUIManager().SetJewelUI();
		Save.SaveInfo(this);
        return true;
    }

    /// <summary>
    /// Follows the same rules as AddJewel, with RecordPoint raised alongside Point.
    /// </summary>
    public void AddPoint(int add, bool bview = false)
    {
        if (add < 0)
        {
            return;
        }
        record.Point += add;
        record.RecordPoint += add;
        Static.GetInstance.GetUIManager().SetPointUI();

        if (bview)
        {
            Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.POINT, string.Format("+{0}", add.ToString()), ViewPos.position, Color.yellow);
        }
        Save.SaveInfo(this);
    }

    /// <summary>
    /// Spends only Point; RecordPoint keeps the lifetime total.
    /// </summary>
    public bool DelPoint(int del)
    {
        if (del < 0)
        {
			return false;
        }
        if (record.Point < del)
        {
            return false;
        }

        record.Point -= del;
        Static.GetInstance.GetUIManager().SetPointUI();
		Save.SaveInfo(this);
        return true;
    }

    /// <summary>
    /// Follows AddPoint's rules for Skull but updates the dungeon panel text and uses the POINT
    /// pop-up type.
    /// </summary>
    public void AddSkull(int add, bool bview = false)
    {
        if (add < 0)
        {
            return;
        }
        record.Skull += add;

		Static.GetInstance.GetUIManager().GetDungeonUI().SetSkullText();
     
        if (bview)
        {
            Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.POINT, string.Format("+{0}", add.ToString()), ViewPos.position, Color.yellow);
        }
        Save.SaveInfo(this);
    }

    /// <summary>
    /// Checks and saves like DelJewel but does not refresh the skull text.
    /// </summary>
    public bool DelSkull(int del)
    {
        if (del < 0)
        {
			return false;
        }
        if (record.Skull < del)
        {
            return false;
        }

        record.Skull -= del;
        Save.SaveInfo(this);
        return true;
    }

    /// <summary>
    /// Compares the account id against one fixed value.
    /// </summary>
    public bool IsTestAccount()
    {
        if( "g10000000000000000001" == info.GoogleId )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the account id against one fixed value; any other id, including null, gives false.
    /// </summary>
    public bool IsNonAdmob()
    {
        switch (info.GoogleId)
        {
            case "g10000000000000000002":
                return true;
            default:
                return false;
        }
        
    }

    /// <summary>
    /// Hides the warning and restarts the countdown used by DeadCount.
    /// </summary>
    public void DeadInit()
    {
        DeadMsgObj.SetActive(false);
        info.DeadCount = 0;
    }

    /// <summary>
    /// Each call shows and advances a countdown of DEADCOUNT steps of 0.1 s each: the first call
    /// shows 10.0. On the 101st call, when DeadCount passes 100, the current enemy gets
    /// DeadProcess(false) and the player death runs. The count is not reset here, so later calls
    /// keep triggering it until DeadInit runs.
    /// </summary>
    public void DeadCount()
    {
        DeadMsgObj.SetActive(true);
        if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
        {
            DeadMsgText.text = string.Format("몬스터가 {0:F1}초후에 공격합니다.", (DEADCOUNT - info.DeadCount) * 0.1f);
        }
        else
        {
            DeadMsgText.text = string.Format("Monster attacks after {0:F1} seconds.", (DEADCOUNT - info.DeadCount) * 0.1f);
        }
        
        ++info.DeadCount;

        if (info.DeadCount > DEADCOUNT)
        {
            EnemyController target = Static.GetInstance.GetRegenManager().GetRegenEnemy();
            if (target)
            {
                target.DeadProcess(false);
            }

            Static.GetInstance.GetRegenManager().PlayerDeadProcess();
        }
    }

    /// <summary>
    /// Offline hunting for the main player, which runs only after a load and with server time. The
    /// gap since LastConnectTime buys one stage per (30 − SHOES treasure) seconds, up to stage
    /// 6000. The loop runs once per started step, so 95 s at 25 s per stage gives up to 4 stages.
    /// </summary>
    public void AutoStageClear()
    {
        if (!bAutoStage)
        {
            return;
        }

        if (bCopy)
        {
            return;
        }

        if (!Save.IsLoad())
        {
            return;
        }

        if (false == Static.GetInstance.GetNetworkManager().IsServerTimeOn())
        {
            return;
        }

        TimeSpan span = Static.GetInstance.GetNetworkManager().GetServerTime() - Static.GetInstance.PlayerC.record.LastConnectTime;

        int max_stage = 6000;
        int GetPoint = 0;
        int GetJewel = 0;
        int cu_stage = Static.GetInstance.PlayerC.record.CurrentStage;
        int del_value = 30 - Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.SHOES);

        for (int timespan = 0; timespan < span.TotalSeconds; timespan += del_value)
        {
            if (Static.GetInstance.PlayerC.record.CurrentStage > max_stage)
            {
                break;
            }

            StageEnemyInfo next_info = Static.GetInstance.GetRegenManager().GetStageEnemyInfo(Static.GetInstance.PlayerC.record.CurrentStage);
            
            // Missing stage data ends the method without paying anything and without clearing
            // bAutoStage.
            if (null == next_info)
            {
                return;
            }

            // Multiples of 100 need attack of at least 20 times the enemy HP and pay tier-3 points
            // and jewels; multiples of 10 need 10 times and pay tier 2; other stages need 5 times
            // and pay tier-1 points only. The first stage that fails stops the advance. Because
            // %100 is tested first, stage 200 counts as tier 3.
            if (Static.GetInstance.PlayerC.record.CurrentStage % 100 == 0)
            {
                if (Static.GetInstance.PlayerC.record.Attack.CurrentGValue >= next_info.Hp * 20)
                {
                    GetPoint += EnemyController.GiveRewardPoint(3, Static.GetInstance.PlayerC.record.CurrentStage);
                    GetJewel += EnemyController.GiveRewardJewel(3, Static.GetInstance.PlayerC.record.CurrentStage);
                    Static.GetInstance.PlayerC.record.CurrentStage += 1;
                }
                else
                {
                    break;
                }
            }
            else if (Static.GetInstance.PlayerC.record.CurrentStage % 10 == 0)
            {
                if (Static.GetInstance.PlayerC.record.Attack.CurrentGValue >= next_info.Hp * 10)
                {
                    GetPoint += EnemyController.GiveRewardPoint(2, Static.GetInstance.PlayerC.record.CurrentStage);
                    GetJewel += EnemyController.GiveRewardJewel(2, Static.GetInstance.PlayerC.record.CurrentStage);
                    Static.GetInstance.PlayerC.record.CurrentStage += 1;
                }
                else
                {
                    break;
                }
            }
            else
            {
                if (Static.GetInstance.PlayerC.record.Attack.CurrentGValue >= next_info.Hp * 5)
                {
                    GetPoint += EnemyController.GiveRewardPoint(1, Static.GetInstance.PlayerC.record.CurrentStage);
                    Static.GetInstance.PlayerC.record.CurrentStage += 1;
                }
                else
                {
                    break;
                }
            }
        }

        // Rewards go through AddPoint and AddJewel, which each save. The message reports the start
        // and end stage, the totals, the stage limit and the seconds per stage.
        if (cu_stage < Static.GetInstance.PlayerC.record.CurrentStage)
        {
            Static.GetInstance.PlayerC.AddPoint(GetPoint);
            Static.GetInstance.PlayerC.AddJewel(GetJewel);

            if (Static.GetInstance.GetLanguageManager().IsLang(ETC.LANGUAGE.KOREAN))
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[자동사냥]\n스테이지 전진 {0} -> {1}\n포인트{2} 보석 {3} 획득\n\n앱이 비활성화된 시간동안\n원킬로 죽일 수 있는 스테이지까지\n{5}초에 1스테이지씩 자동으로 전진합니다.\n최대 {4} 스테이지 까지",
                cu_stage, Static.GetInstance.PlayerC.record.CurrentStage, GetPoint, GetJewel, max_stage, del_value));
            }
            else
            {
                Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[Automatic hunting]\nStage {0} -> {1}\nPoint {2} Jewel {3} get\n\nDuring the time the application is inactive\ncan kill with one attack\n Advance once every {5} seconds\nUp to {4} Stage",
                cu_stage, Static.GetInstance.PlayerC.record.CurrentStage, GetPoint, GetJewel, max_stage, del_value));
            }
                
        }

        // 자동 사냥은 기간별로 1회만 실행
        bAutoStage = false;
    }

    /// <summary>
    /// Jumps a fresh run (CurrentStage 1) ahead with no attack check. BoosterStage is capped at
    /// MAX_STAGE − 1500, and the loop starting at 1 advances BoosterStage − 1 stages, stopping once
    /// past stage 4000. MAX_STAGE 2000 with a request of 800 gives a cap of 500 and ends at stage
    /// 500, while a best stage of 1501 or less advances nothing. It also clears bAutoStage, so a
    /// later AutoStageClear does nothing.
    /// </summary>
    public void BoosterStageClear(int BoosterStage)
    {
        if (bCopy)
        {
            return;
        }

        if (!Save.IsLoad())
        {
            return;
        }

        if (false == Static.GetInstance.GetNetworkManager().IsServerTimeOn())
        {
            return;
        }

        if (Static.GetInstance.PlayerC.record.CurrentStage != 1)
        {
            return;
        }
        
        TimeSpan span = Static.GetInstance.GetNetworkManager().GetServerTime() - Static.GetInstance.PlayerC.record.LastConnectTime;

        int BoosterTime = (Static.GetInstance.PlayerC.record.GetRecordData(PLAYER.RECORD.MAX_STAGE) - 1500);

        if (BoosterStage > BoosterTime)
        {
            BoosterStage = BoosterTime;
        }

        int max_stage = 4000;
        
        int GetPoint = 0;
        int GetJewel = 0;
        int cu_stage = Static.GetInstance.PlayerC.record.CurrentStage;
        int del_value = 40 - Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.SHOES);

        for (int timespan = 1; timespan < BoosterStage; timespan++)
        {
            if (Static.GetInstance.PlayerC.record.CurrentStage > max_stage)
            {
                break;
            }
            StageEnemyInfo next_info = Static.GetInstance.GetRegenManager().GetStageEnemyInfo(Static.GetInstance.PlayerC.record.CurrentStage);

            if (null == next_info)
            {
                return;
            }

            if (Static.GetInstance.PlayerC.record.CurrentStage % 100 == 0)
            {
                GetPoint += EnemyController.GiveRewardPoint(3, Static.GetInstance.PlayerC.record.CurrentStage);
                GetJewel += EnemyController.GiveRewardJewel(3, Static.GetInstance.PlayerC.record.CurrentStage);
                Static.GetInstance.PlayerC.record.CurrentStage += 1;
            }
            else if (Static.GetInstance.PlayerC.record.CurrentStage % 10 == 0)
            {
                GetPoint += EnemyController.GiveRewardPoint(2, Static.GetInstance.PlayerC.record.CurrentStage);
                GetJewel += EnemyController.GiveRewardJewel(2, Static.GetInstance.PlayerC.record.CurrentStage);
                Static.GetInstance.PlayerC.record.CurrentStage += 1;
            }
            else
            {
                GetPoint += EnemyController.GiveRewardPoint(1, Static.GetInstance.PlayerC.record.CurrentStage);
                Static.GetInstance.PlayerC.record.CurrentStage += 1;
            }

        }

        // The message shows the stage reached, not the starting one.
        if (cu_stage < Static.GetInstance.PlayerC.record.CurrentStage)
        {
            Static.GetInstance.PlayerC.AddPoint(GetPoint);
            Static.GetInstance.PlayerC.AddJewel(GetJewel);

            Static.GetInstance.GetMsgBoxManager().InsertMsgBox(string.Format("[부스터 전진]\n스테이지 시작 스테이지 {0}\n포인트{1} 보석 {2} 획득\n\n부스터 스킬로 환생시 시작 위치가 조절됩니다.",
                Static.GetInstance.PlayerC.record.CurrentStage, GetPoint, GetJewel));
        }

        // 자동 사냥은 기간별로 1회만 실행
        bAutoStage = false;
    }

    /// <summary>
    /// The index is stored in the record before the bounds check, so an index past CostumeDatas is
    /// kept while the sprites and animators stay as they were. This needs the renderers that Awake
    /// found.
    /// </summary>
    public void SetCostumData(PLAYER.COSTUME costume_index)
    {
        PlayerCostumeInfo[] CostumeDatas = Static.GetInstance.GetDataManager().CostumeDatas;

        int ci = (int)costume_index;

        record.CostumeIndex = ci;

        if (CostumeDatas.Length <= ci)
        {
            return;
        }

        HeadSpriteRender.sprite = CostumeDatas[ci].HeadSprite;
        BodySpriteRender.sprite = CostumeDatas[ci].BodySprite;
        LeftHandSpriteRender.sprite = CostumeDatas[ci].LeftHand;
        CapeSpriteRender.sprite = CostumeDatas[ci].Cope;
        PlayerHandAnim.runtimeAnimatorController = CostumeDatas[ci].RightHandAnim;
        PlayerLegAnim.runtimeAnimatorController = CostumeDatas[ci].RegAnim;

    }

    /// <summary>
    /// Starts a new day: today's free ads and play seconds go back to zero, and every connect-event
    /// flag goes back to false.
    /// </summary>
    public void PlayerDailyInit(bool bChangeMonth)
    {
        for (int day_index = 0; day_index < record.DailyDatas.Length; ++day_index)
        {
            record.DailyDatas[day_index] =0;
        }

        for (int ev_index = 0; ev_index < record.ConnectEvents.Length; ++ev_index)
        {
            record.ConnectEvents[ev_index] = false;
        }
        
    }

    /// <summary>
    /// Maps the equipped weapon index to an arrow effect in blocks: 14–20 ice, 21–29 fire, 30–36
    /// gold, 37–43 skull, 44–50 magic, 51–57 honey, 58–64 cherry. Indexes 0–13, anything above 64
    /// and negative indexes use the plain ATTACK effect; index 25, for example, gives FIREATTACK.
    /// </summary>
    public OBJ.EFFECT_TYPE GetPlayerArrowEffect()
    {

        if (record.WeaponEquipIndex >= 37 && record.WeaponEquipIndex <= 43)
        {
            return OBJ.EFFECT_TYPE.SKULLATTACK;
        }
        else if (record.WeaponEquipIndex >= 44 && record.WeaponEquipIndex <= 50)
        {
            return OBJ.EFFECT_TYPE.MAGIC;
        }
        else if (record.WeaponEquipIndex >= 30 && record.WeaponEquipIndex <= 36)
        {
            return OBJ.EFFECT_TYPE.GOLD;
        }
        else if (record.WeaponEquipIndex >= 21 && record.WeaponEquipIndex <= 29)
        {
            return OBJ.EFFECT_TYPE.FIREATTACK;
        }
        else if (record.WeaponEquipIndex >= 14 && record.WeaponEquipIndex <= 20)
        {
            return OBJ.EFFECT_TYPE.ICEATTACK;
        }
        else if (record.WeaponEquipIndex >= 51 && record.WeaponEquipIndex <= 57)
        {
            return OBJ.EFFECT_TYPE.HONEYATTACK;
        }
        else if (record.WeaponEquipIndex >= 58 && record.WeaponEquipIndex <= 64)
        {
            return OBJ.EFFECT_TYPE.CHERRY;
        }
        else
        {
            return OBJ.EFFECT_TYPE.ATTACK;
        }
    }
	

	/// <summary>
	///  최초 한번 만들어진 값은 그대로 유지 되는 방식으로, 
	///  최초 구입 한번만 생성되며 이 생성된 값을 재활용할 수 있다.
	///  기존 25페이지의 로컬 저장에 해킹성 방지를 위해 필요했던 방식.
	/// </summary>
	public void MakeUniqueKey()
    {
        // The key is built once from the current tick count and a random 0–9999 suffix, then kept.
        // A null key does not equal string.Empty, so it would not be filled.
        if( record.UniqueKey == string.Empty )
        {
            record.UniqueKey = string.Format("{0}{1}", DateTime.Now.Ticks, UnityEngine.Random.Range(0, 10000));
        }

        
    }

    /// <summary>
    /// 아이지에서 요청온 리워드 처리자
    /// </summary>
    public void IGARewardKeyLoadContainer()
    {
        // Splits the saved comma-separated list into the in-memory set; repeated keys collapse to
        // one entry.
        if (string.Empty != record.IGARewardKey)
        {
            string[] keys = record.IGARewardKey.Split(',');

            foreach (string target in keys)
            {
                info.IgaRewardKeyContainer.Add(target);
            }
        }
    }

    /// <summary>
    /// Returns false for a key already seen, so each reward key is accepted once; a new key is
    /// added, the saved string is rebuilt and the record is saved.
    /// </summary>
    public bool AddIGARewardKey(string r_key)
    {
        if (info.IgaRewardKeyContainer.Contains(r_key))
        {
            return false;
        }

        info.IgaRewardKeyContainer.Add(r_key);

        IGARewardKeySave();
        Save.SaveInfo(this);
       
        return true;
    }

    /// <summary>
    /// Rebuilds the saved string from the set with commas between entries and none at the end, so
    /// a, b and c become "a,b,c". HashSet enumeration order is unspecified, so the order of the
    /// entries may change but their contents do not.
    /// </summary>
    public void IGARewardKeySave()
    {
        record.IGARewardKey = string.Empty;

        int total = info.IgaRewardKeyContainer.Count;
        
        if (info.IgaRewardKeyContainer.Count > 0)
        {
            int t_count = 0;
            foreach (string target in info.IgaRewardKeyContainer)
            {
                t_count++;
                record.IGARewardKey += target;
                if(t_count < total)
                {
                    record.IGARewardKey += ",";
                }
            }
        }
        
    }
}
