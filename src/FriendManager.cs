/*
 * Runs the player's helper characters. Parser loads each friend's base figures from the FRIEND
 * JSON table into FriendContainer. The getters combine those figures with the level in
 * PlayerC.record.FriendLevels to produce upgrade cost, cooldown, value and attack. SetFriendFunc
 * puts one delegate per friend into PlayerC.info.FriendFun: the monk and magician fire pooled
 * projectiles at the current regen enemy, the priest grants buffs, and the warlock deals damage as
 * a percentage of max HP. Parser must run before any getter or delegate is used, because every
 * figure is read from FriendContainer.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.Purchasing;

public class FriendManager: MonoBehaviour
{
    public Transform BurtlerViewPos = null;

    public Transform MonkViewPos = null;
    public Transform MonkFirePos = null;

    public Transform MagicianViewPos = null;
    public Transform MagicianFirePos = null;

    public Transform PriestViewPos = null;

    public Transform WarlockViewPos = null;
    /// <summary>
    /// Arms the warlock action. The WARLOCK delegate in SetFriendFunc reads this flag and resets it
    /// after one hit.
    /// </summary>
    public bool bWarlock = false;

    /// <summary>
    /// Indexed by the same ordinal as PlayerC.record.FriendLevels; MovementFriend depends on that
    /// one-to-one order.
    /// </summary>
    public Animator[] FriendAnimators = null;
    //friend
    public Dictionary<PLAYER.FRIEND_TYPE, FriendInfo> FriendContainer = new Dictionary<PLAYER.FRIEND_TYPE, FriendInfo>();
    
    /// <summary>
    /// Returns the monk projectile's damage multiplier, computed as friend attack × 0.01 × attack
    /// buff × ring bonus × critical factor and floored at 1. For example, attack 150 with no buff,
    /// a ring treasure of 20 and no critical gives 1.5 × 1.2 = 1.8.
    /// </summary>
    public float GetMonkAttackPer(bool bCritical)
    {
        float buff_value  = 1.0f;

        if(Static.GetInstance.PlayerC.IsBuff(PLAYER.BUFF.ATTACK_BUFF) == true)
        {
            buff_value  = Static.GetInstance.PlayerC.GetAttackBuffValue();
        }

        float critical = 1.0f;
        if(bCritical == true)
        {
            // The critical factor is the player's critical skill bonus divided by 2.5. A bonus of
            // 5 gives 2.0, and a bonus of 2 gives 0.8, which the clamp below raises to 1, so a
            // critical can never lower damage.
            critical = Static.GetInstance.PlayerC.GetCriticalSkillAdd() / 2.5f;

            if(critical < 1.0f)
            {
                critical = 1.0f;
            }
        }

        // The ring treasure value is a percentage bonus, so 20 becomes 1.2.
        float ring_value        = 1.0f +  Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.RING) * 0.01f;

        float result = GetFriendAttack(PLAYER.FRIEND_TYPE.MONK) * 0.01f * buff_value * ring_value * critical;

        // A low friend attack such as 50 would give 0.5. The floor means the projectile still hits
        // for at least the player's own attack.
        if(result < 1.0f)
        {
            result = 1.0f;
        }

        return result;
    }

    /// <summary>
    /// Uses the same formula as GetMonkAttackPer, but reads the MAGICIAN attack value.
    /// </summary>
    public float GetMagicAttackPer(bool bCritical)
    {
        float buff_value  = 1.0f;
        if(Static.GetInstance.PlayerC.IsBuff(PLAYER.BUFF.ATTACK_BUFF) == true)
        {
            buff_value  = Static.GetInstance.PlayerC.GetAttackBuffValue();
        }

        float critical = 1.0f;
        if(bCritical == true)
        {
            critical = Static.GetInstance.PlayerC.GetCriticalSkillAdd() / 2.5f;

            if(critical < 1.0f)
            {
                critical = 1.0f;
            }
        }

        float ring_value        = 1.0f +  Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.RING) * 0.01f;



        float result = GetFriendAttack(PLAYER.FRIEND_TYPE.MAGICIAN) * 0.01f * buff_value * ring_value * critical;

        if(result < 1.0f)
        {
            result = 1.0f;
        }

        return result;
    }
    /// <summary>
    /// Each delegate returns false only when PlayerC.RangeCheck fails, which happens in the monk,
    /// magician and priest delegates; the butler and warlock delegates always return true. The
    /// delegates capture this component, so they read FriendContainer and the view and fire
    /// positions at the moment they run.
    /// </summary>
    public void SetFriendFunc()
    {
        Static.GetInstance.PlayerC.info.FriendFun[(int)PLAYER.FRIEND_TYPE.BUTLER] = new PlayerController.FriendFun( () =>{
            Static.GetInstance.GetQuestManager().BurtlerQuestClear();
            return true;
        });


        Static.GetInstance.PlayerC.info.FriendFun[(int)PLAYER.FRIEND_TYPE.MONK] = new PlayerController.FriendFun( () =>{
            // The range check comes before the pool pop, so an out-of-range call leaves the
            // projectile pool untouched.
            if(Static.GetInstance.PlayerC.RangeCheck() == false)
            {
                return false;
            }

            OBJ.FIREOBJ_TYPE fire_type = OBJ.FIREOBJ_TYPE.YELLOW_BALL;
            // The pop can return null. In that case nothing is fired, yet the delegate still
            // returns true.
            GameObject pool_obj = Static.GetInstance.GetPoolManager().GetFireObjPool(fire_type).pop();

            
            if(null != pool_obj)
            {
                PlayerController.RecordInfo record = Static.GetInstance.PlayerC.record;
                Arrow arrow         = pool_obj.GetComponent<Arrow>();
                PoolObject pool_script = pool_obj.GetComponent<PoolObject>();

                arrow.FireType      = fire_type;

                bool bCritical = false;
                // The monk's training growth value serves as the chance passed to Rand.RandCheck.
                // When the roll succeeds, a red popup is shown at MonkViewPos.
                int monk_critical_prob = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.MONK_TRAINING);
                if(Rand.RandCheck(monk_critical_prob) == true)
                {
                    bCritical = true;
                    Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.DAMAGE, "스킬발동", MonkViewPos.position, Color.red);
                }
                float per               = GetMonkAttackPer(bCritical);
                // Damage scales with the player's current attack, so friend levels, buffs and the
                // ring treasure all multiply the player's own stat.
                arrow.ArrowAttack       = record.Attack.CurrentGValue * per;
                arrow.bCritical         = true;
                pool_obj.SetActive(true);

                if(null != arrow)
                {
                    // The target is whatever GetRegenEnemy returns. With no enemy, the object is
                    // still activated but Shot is never called.
                    EnemyController enemy = Static.GetInstance.GetRegenManager().GetRegenEnemy();
                    
                    if(null != enemy)
                    {
                        // The angle and the raw x/y offset both run from the fire position to the
                        // enemy; Shot receives both.
                        float angle = Processing.GetAngle(MonkFirePos.position, enemy.transform.position);    
                        Vector3 move = enemy.transform.position - MonkFirePos.position;
                        arrow.Shot(MonkFirePos.position, angle, move.x, move.y);
                    }
                }

                if(null != pool_script)
                {
                    // The callback handed to the pool object returns the arrow to its pool through
                    // ReturnObj when the pool script finishes its run.
                    pool_script.Run( (obj) =>{
                                Arrow _arrow         = obj.GetComponent<Arrow>();
                                _arrow.ReturnObj();
                    });
                }
            }

            return true;
        });

        Static.GetInstance.PlayerC.info.FriendFun[(int)PLAYER.FRIEND_TYPE.MAGICIAN] = new PlayerController.FriendFun( () =>{
            if(Static.GetInstance.PlayerC.RangeCheck() == false)
            {
                return false;
            }

            OBJ.FIREOBJ_TYPE fire_type = OBJ.FIREOBJ_TYPE.FIRE_BALL;
            GameObject pool_obj = Static.GetInstance.GetPoolManager().GetFireObjPool(fire_type).pop();

            
            if(null != pool_obj)
            {
                PlayerController.RecordInfo record = Static.GetInstance.PlayerC.record;
                Arrow arrow         = pool_obj.GetComponent<Arrow>();
                PoolObject pool_script = pool_obj.GetComponent<PoolObject>();

                arrow.FireType      = fire_type;

                int magic_critical_prob = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.MAGICIAN_TRAINING);
                if(Static.GetInstance.GetCostumeManager().IsCostumeOn(PLAYER.COSTUME.MAGICIAN) == true)
                {
                    // Wearing the magician costume adds a flat 300 to the roll value on top of the
                    // training growth value.
                    magic_critical_prob += 300;
                }

                bool bCritical = false;
                if(Rand.RandCheck(magic_critical_prob) == true)
                {
                    bCritical = true;
                    Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.DAMAGE, "스킬발동", MagicianViewPos.position, Color.red);
                }
                float per               = GetMagicAttackPer(bCritical);
                arrow.ArrowAttack       = record.Attack.CurrentGValue * per;
                arrow.bCritical         = true;
                pool_obj.SetActive(true);

                if(null != arrow)
                {
                    EnemyController enemy = Static.GetInstance.GetRegenManager().GetRegenEnemy();
                    
                    if(null != enemy)
                    {
                        float angle         = Processing.GetAngle(MagicianFirePos.position, enemy.transform.position);    
                        Vector3 move        = enemy.transform.position - MagicianFirePos.position;

                        arrow.Shot(MagicianFirePos.position, angle, move.x, move.y);
                    }
                }

                if(null != pool_script)
                {
                    pool_script.Run( (obj) =>{
                                Arrow _arrow         = obj.GetComponent<Arrow>();
                                _arrow.ReturnObj();
                    });
                }
            }

            return true;
        });

        Static.GetInstance.PlayerC.info.FriendFun[(int)PLAYER.FRIEND_TYPE.PRIEST] = new PlayerController.FriendFun( () =>{

            if(Static.GetInstance.PlayerC.RangeCheck() == false)
            {
                return false;
            }

            // On a successful training roll, both the attack and critical buffs are applied with
            // the priest's value. Otherwise, one buff is chosen at random.
            int priest_cure_prob = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.PRIEST_TRAINING);
            if(Rand.RandCheck(priest_cure_prob) == true)
            {
                Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.DAMAGE, "스킬발동", PriestViewPos.position, Color.red);
                Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.ATTACK_BUFF, GetFriendValue(PLAYER.FRIEND_TYPE.PRIEST));
                Static.GetInstance.PlayerC.OnBuff(PLAYER.BUFF.CRITICAL_BUFF, GetFriendValue(PLAYER.FRIEND_TYPE.PRIEST));
            }
            else
            {
                // The integer overload excludes its upper bound, so this yields enum value 1 or 2,
                // both with the same priest value.
                PLAYER.BUFF e_type = (PLAYER.BUFF)Random.RandomRange(1, 3);
                Static.GetInstance.PlayerC.OnBuff(e_type, GetFriendValue(PLAYER.FRIEND_TYPE.PRIEST));
            }

            return true;
        });

        // Fires only when bWarlock has been set elsewhere, and it clears the flag so each arm
        // triggers one hit. This delegate skips the range check; with no enemy it does nothing.
        Static.GetInstance.PlayerC.info.FriendFun[(int)PLAYER.FRIEND_TYPE.WARLOCK] = new PlayerController.FriendFun( () =>{

            EnemyController enemy = Static.GetInstance.GetRegenManager().GetRegenEnemy();
            // The enemy is fetched before the flag check. If no enemy exists, the flag stays set
            // and the hit waits for a later call.
            if(bWarlock == true && enemy != null)
            {
                bWarlock = false;
                CommonLogic.EffectPrint(OBJ.EFFECT_TYPE.BLACKBALL, enemy.EffectPos.position, 0.6f, true);
                
                int warlock_attack = GetFriendAttack(PLAYER.FRIEND_TYPE.WARLOCK);
                int base_attack    = FriendContainer[PLAYER.FRIEND_TYPE.WARLOCK].attack;

                // The attack minus its base equals the level bonus, level_attack × (Level − 1).
                // For example, base 5, level_attack 2 and Level 4 give an attack of 11 and a
                // minimum of 6.
                int min_damage_per = warlock_attack - base_attack;
                if(min_damage_per < 1)
                {
                    min_damage_per = 1;
                }

                // The integer Random.Range excludes its maximum, hence the + 1. With the numbers
                // above, the roll lands in 6..11.
                int damage_per = Random.Range(min_damage_per, warlock_attack + 1);
                
                int warlock_critical_prob = Static.GetInstance.GetGrowthManager().GetGrowthValue(PLAYER.GROWTH_TYPE.WARLOCK_TRAINING);
                if(Rand.RandCheck(warlock_critical_prob) == true)
                {
                    // A successful roll takes the top of the range instead of a random value.
                    damage_per = warlock_attack;
                    Static.GetInstance.GetCommonLogic().AddViewInfo(OBJ.VIEW_TYPE.DAMAGE, "스킬발동", WarlockViewPos.position, Color.red);
                }

                // The skull treasure adds flat percentage points after the roll, so it applies to
                // critical and normal hits alike.
                damage_per += Static.GetInstance.GetDungeonManger().GetTreasureValue(PLAYER.TREASURE.SKULL);
                // damage_per is a percentage of the enemy's max HP. A roll of 8 plus a skull bonus
                // of 2 removes 10% of MaxHp.
                enemy.SetDamage(enemy.MaxHp * (0.01f * damage_per), true,false);
            }

            return true;
        });
    }
    /// <summary>
    /// Keys come from each row's TYPE field rather than its position. Dictionary.Add throws on a
    /// repeated TYPE, so running Parser twice without clearing FriendContainer fails at the first
    /// row.
    /// </summary>
    public void Parser()
    {
        JSONArray Datas = Static.GetInstance.GetJsonManager().GetJsonObj(ETC.JSON_TYPE.FRIEND).GetSubName("FRIENDDATA");
        for(int i = 0; i < Datas.Count; i ++)
        {
            FriendInfo Info = new FriendInfo();

            PLAYER.FRIEND_TYPE eType    = (PLAYER.FRIEND_TYPE)Datas[i]["TYPE"].AsInt;        
            Info.name  = Datas[i]["NAME"].Value;
            Info.name_en  = Datas[i]["NAME_EN"].Value;            
            Info.script = Datas[i]["SCRIPT"].Value;
            Info.script_en = Datas[i]["SCRIPT_EN"].Value;
            Info.level_max = Datas[i]["LEVEL_MAX"].AsInt;

            //time
            Info.time = Datas[i]["TIME"].AsInt;
            Info.attack = Datas[i]["ATTACK"].AsInt;
            Info.level_attack = Datas[i]["LEVEL_ATTACK"].AsInt;
            Info.level_time = Datas[i]["LEVEL_TIME"].AsInt;

            //value
            Info.value  = Datas[i]["VALUE"].AsInt;
            Info.level_value  = Datas[i]["LEVEL_VALUE"].AsInt;
            Info.jewel = Datas[i]["JEWEL"].AsInt;
            Info.level_jewel    = Datas[i]["LEVEL_JEWEL"].AsInt;

            FriendContainer.Add(eType, Info);
        }
    }

    /// <summary>
    /// The cost is jewel + level_jewel × (Level − 1) from level 2 up. With jewel 100, level_jewel
    /// 50 and Level 3, it is 200. Levels 0 and 1 cost the base price. An unloaded type returns
    /// 10000.
    /// </summary>
    public int GetFriendJewel(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            int needjewel       = FriendContainer[type].jewel;
            int updatejewel     = FriendContainer[type].level_jewel;

            int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
            if(Level >= 2)
            {
                needjewel +=  (updatejewel * (Level-1) );
            }

            return needjewel;
        }
        
        return 10000;
    }

    /// <summary>
    /// The indexer is used without a ContainsKey guard, so the type must have been loaded by Parser
    /// or a KeyNotFoundException follows.
    /// </summary>
    public string GetStrFriendJewel(PLAYER.FRIEND_TYPE type)
    {
        int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
        if(FriendContainer[type].level_max <= Level)
        {
            return ("MAX");
        }

        return (GetFriendJewel(type).ToString());
    }

    /// <summary>
    /// The cooldown shrinks by level_time per level above 1 and never drops below 2. With time 30,
    /// level_time 5 and Level 4, it is 15. An unloaded type returns 500.
    /// </summary>
    public int GetFriendTime(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            int time          = FriendContainer[type].time;
            int updatetime  = FriendContainer[type].level_time;

            int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
            if(Level >= 2)
            {
                time -=  (updatetime * (Level-1) );

                if(time < 2)
                {
                    time = 2;
                }
            }

            return time;
        }
        
        return 500;
    }

    /// <summary>
    /// The value grows as value + level_value × (Level − 1). The priest delegate passes this amount
    /// to OnBuff, and an unloaded type yields 0.
    /// </summary>
    public int GetFriendValue(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            int value          = FriendContainer[type].value;
            int updatevalue  = FriendContainer[type].level_value;

            int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
            if(Level >= 2)
            {
                value +=  (updatevalue * (Level-1) );
            }

            return value;
        }
        
        return 0;
    }

    /// <summary>
    /// The attack grows as attack + level_attack × (Level − 1). The monk and magician multipliers
    /// and the warlock damage range all start from this figure.
    /// </summary>
    public int GetFriendAttack(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            int value          = FriendContainer[type].attack;
            int updatevalue  = FriendContainer[type].level_attack;

            int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
            if(Level >= 2)
            {
                value +=  (updatevalue * (Level-1) );
            }

            return value;
        }
        
        return 0;
    }

    public string GetFriendName(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            return FriendContainer[type].GetName();
        }

        return string.Empty;
    }
    public string GetFriendScript(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            return FriendContainer[type].GetScript();
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns "MAX" once the level reaches level_max and an empty string for an unloaded type, so
    /// callers can place it straight into UI text.
    /// </summary>
    public string GetStrFriendLevel(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
            if(FriendContainer[type].level_max <= Level)
            {
                return ("MAX");
            }

            return (Level.ToString());
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns false for an unloaded type or for a level at or above level_max; in every other case
    /// it returns true.
    /// </summary>
    public bool IsUpgrade(PLAYER.FRIEND_TYPE type)
    {
        if(true == FriendContainer.ContainsKey(type))
        {
            int Level           = Static.GetInstance.PlayerC.record.FriendLevels[(int)type];
            if(FriendContainer[type].level_max <= Level)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The cost is read at the current level, before the increment. The level rises only when
    /// DelJewel reports success; a failed payment leaves everything unchanged.
    /// </summary>
    public bool UpgradeFriend(PLAYER.FRIEND_TYPE type)
    {
        if(false == IsUpgrade(type)){
            return false;
        }

        int neednum     = GetFriendJewel(type);
        
        if(true == Static.GetInstance.PlayerC.DelJewel(neednum))
        {
            UpgradeFriendProcess(type);
            return true;
        }

        return false;
    }

    /// <summary>
    /// This method does not check level_max or charge jewels, so any caller other than
    /// UpgradeFriend must make those checks itself.
    /// </summary>
    public void UpgradeFriendProcess(PLAYER.FRIEND_TYPE type)
    {
        Static.GetInstance.PlayerC.record.FriendLevels[(int)type]++;
        Static.GetInstance.PlayerC.MakeStat();

        // When a friend reaches level 1, meaning it has just been unlocked, its delay is seeded
        // with the base cooldown from GetFriendTime.
        if(Static.GetInstance.PlayerC.record.FriendLevels[(int)type] == 1)
        {
            Static.GetInstance.PlayerC.record.FriendDelays[(int)type] = Static.GetInstance.GetFriendManager().GetFriendTime(type);
        }

        Static.GetInstance.GetUIManager().GetFriendUI().ShowIngameFriend();
    }

    /// <summary>
    /// Only animators whose index also lies inside FriendLevels and whose friend level is above 0
    /// are switched, so locked friends keep their current animation state.
    /// </summary>
    public void MovementFriend(bool bMove)
    {
        for(int i = 0; i < FriendAnimators.Length; i ++)
        {
            if(i < Static.GetInstance.PlayerC.record.FriendLevels.Length)
            {
                if(0 < Static.GetInstance.PlayerC.record.FriendLevels[i])
                {
                    FriendAnimators[i].SetBool("bRun", bMove);
                }
            }

        }
    }
}
