/*
 * Drives one pooled enemy: a coroutine started on enable polls the player's position about every
 * 0.1 seconds and attacks within 0.8 units or otherwise walks horizontally toward the player.
 * SetHpInfo fills EnemyHp and MaxHp and resets the health bar, and it must run before SetDamage.
 * Each hit subtracts from EnemyHp and rescales the bar. When EnemyHp.Delete returns false,
 * DeadProcess pays gold, or dungeon skulls, plus any reward chosen by SetRewardType, then returns
 * the object to the enemy pool and deactivates it. DebuffProcess counts down the timers that
 * SetDebuff sets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Awake searches this object's children for a Text named "HpText" and a CoolTimeButton named
    /// "HpFrontBar", and the last match wins; SetHpInfo and SetDamage use both without null checks,
    /// so both children must exist.
    /// </summary>
    public GameObject UIInfo;
    public float MoveSpeed;
    /// <summary>
    /// Stun indicator, shown by SetDebuff and hidden on enable and whenever the stun counter is at
    /// zero in DebuffProcess.
    /// </summary>
    public GameObject Sturn;
    public Transform DmgViewPos;
    public Transform EffectPos;
    
    Rigidbody2D rigid;
    Animator animator;

    bool bDead = false;

    Text HpText;
    CoolTimeButton hp_cool;

    /// <summary>
    /// 0 means no extra reward; 1 to 3 select point and jewel amounts in GiveRewardPoint and
    /// GiveRewardJewel, and set_stage scales the points.
    /// </summary>
    int reward_type = 0;
    int set_stage;
    public LayerMask layer_mask;

    /// <summary>
    /// The health bar ratio in SetDamage compares the grade and value fields of these two.
    /// </summary>
    internal StoreGV EnemyHp = new StoreGV();
    internal GreateValue MaxHp = new GreateValue();

    /// <summary>
    /// One countdown per ENEMY.DEBUFF entry; a value above zero means the debuff is active.
    /// </summary>
    internal int[] DeBuffs = new int[(int)ENEMY.DEBUFF.MAX];

    /// <summary>
    /// When true, death pays skulls and clears dungeon DungeonIndex instead of paying gold;
    /// OnEnable resets both, so they must be set after activation.
    /// </summary>
    public bool bDungeon = false;
    public int DungeonIndex = 0;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        animator = GetComponentInChildren<Animator>();

        // Passing true includes inactive children, so the text and bar are found even while
        // hidden.
        Text[] _HpText = UIInfo.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < _HpText.Length; i++)
        {
            if (_HpText[i].name == "HpText")
            {
                HpText = _HpText[i];
            }
        }

        CoolTimeButton[] _hp_cool = UIInfo.GetComponentsInChildren<CoolTimeButton>(true);
        for (int i = 0; i < _hp_cool.Length; i++)
        {
            if (_hp_cool[i].name == "HpFrontBar")
            {
                hp_cool = _hp_cool[i];
            }
        }

        // Set only here, not in OnEnable, so a reused pooled enemy keeps its previous reward type
        // until SetRewardType is called again.
        reward_type = 0;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // Deactivation stops coroutines, so restarting the loop here gives each reuse from the
        // pool one running AI loop.
        StartCoroutine(AiProcess());
        bDead = false;
        DeBuffs[(int)ENEMY.DEBUFF.STURN] = 0;
        Sturn.SetActive(false);

        bDungeon = false;
        DungeonIndex = 0;
    }

    IEnumerator AiProcess()
    {
        while (true)
        {
            // WaitForSeconds counts scaled time, so waiting 0.1 * timeScale keeps the real
            // interval near 0.1 s; at timeScale 2 it waits 0.2 scaled seconds.
            yield return new WaitForSeconds(0.1f * Time.timeScale);

            //영웅의 방향
            if (Static.GetInstance)
            {
                Vector3 HeroDir = Static.GetInstance.PlayerC.transform.position;
                Vector3 DirVector = HeroDir - transform.position;

                // Only the sign of x matters; at exactly 0 the enemy moves left.
                bool bRight = DirVector.normalized.x > 0 ? true : false;

                ENEMY.AI EnemyAI = EnemyAIProcess(DirVector);
                MovementProcess(EnemyAI, bRight);
            }
        }
    }

    /// <summary>
    /// Resets remaining health to hp, writes hp as text and fills the bar completely.
    /// </summary>
    public void SetHpInfo(GreateValue hp)
    {
        EnemyHp.Init();
        EnemyHp.Add(hp);
        MaxHp = hp;
        HpText.text = hp.ToString();
        hp_cool.ShowCoolTime(1f);
    }

    public void SetRewardType(int reward, int stage)
    {
        reward_type = reward;
        set_stage = stage;
    }

    public void SetAnimation(RuntimeAnimatorController ra)
    {
        animator.runtimeAnimatorController = ra;
    }

    /// <summary>
    /// While the player's RangeCheck holds, speed is MoveSpeed, or 0 when stunned; otherwise a
    /// fixed 2.5 that ignores stun.
    /// </summary>
    float GetMoveSpeed()
    {
        if (Static.GetInstance.PlayerC.RangeCheck())
        {
            if (IsDebuff(ENEMY.DEBUFF.STURN)) return 0;
            return MoveSpeed;
        }
        return 2.5f;
    }

    /// <summary>
    /// Returns false with no effect only when RangeCheck is requested and the player's check fails;
    /// otherwise returns true. A critical hit shows red text at size 1.5 and a normal hit white at
    /// 1.0.
    /// </summary>
    public bool SetDamage(GreateValue Damage, bool bCritical, bool RangeCheck = true)
    {
        if (RangeCheck)
        {
            if (!Static.GetInstance.PlayerC.RangeCheck()) return false;
        }

        if (bCritical)
        {
            CommonLogic.DamageViewPrint(Damage.ToString(), DmgViewPos.position, Color.red, 1.5f);
        }
        else
        {
            CommonLogic.DamageViewPrint(Damage.ToString(), DmgViewPos.position, Color.white, 1.0f);
        }
        
        if (EnemyHp.Delete(Damage))
        {
            // Same grade gives value / MaxHp.value. One grade below treats a grade step as a
            // factor of 1000: max 5 at grade g+1 and current 250 at grade g give 250 / 5000 =
            // 0.05. Two or more grades below shows an empty bar.
            if (EnemyHp.CurrentGValue.grade == MaxHp.grade)
            {
                hp_cool.ShowCoolTime(EnemyHp.CurrentGValue.value / MaxHp.value);
            }
            else if ((int)(EnemyHp.CurrentGValue.grade) + 1 == (int)MaxHp.grade)
            {
                hp_cool.ShowCoolTime(EnemyHp.CurrentGValue.value / (MaxHp.value * 1000));
            }
            else
            {
                hp_cool.ShowCoolTime(0f);
            }
            HpText.text = EnemyHp.ToString();
        }
        else
        {
            hp_cool.ShowCoolTime(0f);
            HpText.text = "0";
            Static.GetInstance.GetSoundManager().OneShotEnemySound(SOUND.ENEMY.DEAD);
            // A dungeon death always rewards. Elsewhere the extra reward is paid only when
            // info.StageEnd is below record.CurrentStage, though DeadProcess pays gold in both
            // cases.
            if (bDungeon) DeadProcess(true);
            else
            {
                if (Static.GetInstance.PlayerC.info.StageEnd < Static.GetInstance.PlayerC.record.CurrentStage) DeadProcess(true);
                else DeadProcess(false);
            }
        }

        return true;
    }

    public void GiveGold()
    {
        //골드
        GreateValue gold = Static.GetInstance.GetQuestManager().GetEnemyGold();
        // The HUNTER_LUCK skill multiplies the gold by 5 and plays the luck sound.
        if (Static.GetInstance.GetSkillManager().IsSkillRun(SKILL.TYPE.HUNTER_LUCK))
        {
            Static.GetInstance.PlayerC.AddGold(gold * 5.0f, true);
            Static.GetInstance.GetSoundManager().OneShotOtherSound(SOUND.OTHER.LUCK);
        }
        else
        {
            Static.GetInstance.PlayerC.AddGold(gold, true);
        }
    }

    public void GiveSkull()
    {
        //해골
        int PointValue = Static.GetInstance.GetDungeonManger().GetDungeonPoint(DungeonIndex);
        Static.GetInstance.PlayerC.AddSkull(PointValue, false);
    }

    /// <summary>
    /// per is raised to at least 1, and rate = (stage / 50 + 1) * per, truncated. Stage 120 with
    /// per 1.5 gives (2 + 1) * 1.5 = 4.5, so rate is 4, and type 2 returns 15 * 4 = 60. Types
    /// outside 1 to 3 return 0.
    /// </summary>
    public static int GiveRewardPoint(int reward_type, int stage)
    {
        if (reward_type > 0)
        {
            float per = Static.GetInstance.GetQuestManager().GetQuestLevelAddGoldPer();
            if (per < 1.0f) per = 1.0f;
            int rate = (int)(((stage / 50) + 1) * per);

            switch (reward_type)
            {
                case 1:
                    return 3 * rate;
                case 2:
                    return 15 * rate;
                case 3:
                    return 30 * rate;
            }
        }

        return 0;
    }

    /// <summary>
    /// Type 2 gives 1 jewel, type 3 gives 2, and every other type gives 0.
    /// </summary>
    public static int GiveRewardJewel(int reward_type, int stage)
    {
        if (reward_type > 0)
        {
            switch (reward_type)
            {
                case 2:
                    return 1;
                case 3:
                    return 2;
            }
        }

        return 0;
    }

    /// <summary>
    /// Type 1 pays points only; types 2 and 3 pay points and jewels.
    /// </summary>
    public void GiveReward()
    {
        if (reward_type > 0)
        {
            int point = GiveRewardPoint(reward_type, set_stage);
            int jewel = GiveRewardJewel(reward_type, set_stage);

            switch (reward_type)
            {
                case 1:
                    Static.GetInstance.PlayerC.AddPoint(point, true);
                    break;
                case 2:
                    Static.GetInstance.PlayerC.AddPoint(point, true);
                    Static.GetInstance.PlayerC.AddJewel(jewel, false);
                    break;
                case 3:
                    Static.GetInstance.PlayerC.AddPoint(point, true);
                    Static.GetInstance.PlayerC.AddJewel(jewel, false);
                    break;
            }
        }
    }

    /// <summary>
    /// In a dungeon with bReward false, nothing is paid, but the enemy is still marked dead and
    /// pooled.
    /// </summary>
    public void DeadProcess(bool bReward = true)
    {
        if (bDungeon)
        {
            if (bReward)
            {
                GiveSkull();
                Static.GetInstance.GetDungeonManger().ClearDungeon(DungeonIndex);
                Static.GetInstance.GetUIManager().GetDungeonUI().ShowInnerPanelSet();
            }
        }
        else
        {
            GiveGold();

            if (bReward) GiveReward();
        }

        bDead = true;
        Static.GetInstance.GetPoolManager().EnemyObjPool.push(this.gameObject);
        // Deactivating stops AiProcess, and OnEnable restarts it when the pool reuses the object.
        this.gameObject.SetActive(false);
    }

    void MovementProcess(ENEMY.AI EnemyAI, bool bRight)
    {
        switch (EnemyAI)
        {
            // DeadCount is called on every AI tick, about every 0.1 s, while the player stays
            // within range.
            case ENEMY.AI.ATTACK:
                rigid.velocity = Vector2.zero;
                Static.GetInstance.PlayerC.DeadCount();
                break;
            case ENEMY.AI.MOVE:
                if (bRight)
                {
                    rigid.velocity = Vector2.right * GetMoveSpeed();
                }
                else
                {
                    rigid.velocity = Vector2.left * GetMoveSpeed();
                }
                break;
        }
    }

    ENEMY.AI EnemyAIProcess(Vector3 DirVector)
    {
        float range = DirVector.magnitude;
        // The threshold uses the full 3D distance, not just the horizontal gap.
        if (range <= 0.8f)
        {
            return ENEMY.AI.ATTACK;
        }
        return ENEMY.AI.MOVE;
    }

    public bool IsDead()
    {
        return bDead;
    }

    public bool IsDebuff(ENEMY.DEBUFF debuff)
    {
        if (DeBuffs[(int)debuff] > 0) return true;

        return false;
    }

    /// <summary>
    /// Stores the countdown and shows the stun indicator for STURN even when value is 0; in that
    /// case the next DebuffProcess hides it.
    /// </summary>
    public void SetDebuff(ENEMY.DEBUFF debuff, int value)
    {
        DeBuffs[(int)debuff] = value;

        switch (debuff)
        {
            case ENEMY.DEBUFF.STURN:
                Sturn.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Decrements each positive counter. A counter at zero after this, including one already at
    /// zero, hides its visual: SetDebuff(STURN, 3) needs three calls before the indicator hides.
    /// </summary>
    public void DebuffProcess()
    {
        for (int i = 0; i < DeBuffs.Length; i++)
        {
            if (DeBuffs[i] > 0) DeBuffs[i]--;
            if (DeBuffs[i] == 0)
            {
                switch ((ENEMY.DEBUFF)i)
                {
                    case ENEMY.DEBUFF.STURN:
                        Sturn.SetActive(false);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
