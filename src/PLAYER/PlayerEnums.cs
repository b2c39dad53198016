using UnityEngine;

namespace PLAYER
{
    /// <summary>
    /// Members count up from 0 with no explicit values, so MAX equals the number of records; add
    /// new ones before MAX and never reorder if values are stored by index.
    /// </summary>
    public enum RECORD {
        MAX_STAGE,
        ACCUM_STAGE,
        ACCUM_POINT,
        ACCUM_JEWEL,
        PLAYTIME,
        REVIVE_COUNT,
        ADS_FAIL,
        MAX
    }

    /// <summary>
    /// MAX is the treasure count (8); inserting a member shifts every later value.
    /// </summary>
    public enum TREASURE {
        GOGGLE,
        RING,
        SHOES,
        NECK,
        GLOVE,
        SKULL,
        RED_CLOCK,
        GOLD_CLOCK,
        MAX
    }

    public enum SOUNDOPTION {
        BGM,
        OTHER,
        MAX
    }

    /// <summary>
    /// Item order sets each value, so keep ad items and jewel items in place and append before MAX.
    /// </summary>
    public enum STORE_ITEM {
        AD_JEWEL,
        AD_GOLD,
        AD_SPEEDBUFF,
        AD_ATTACKBUFF,
        JEWEL_SPEEDBUFF,
        JEWEL_ATTACKBUFF,
        JEWEL_CRITICALBUFF,
        JEWEL_GOLD1,
        JEWEL_GOLD2,
        MAX
    }

    public enum STORE_PACKAGE {
        BUFF_PACKAGE,
        CHOBO_PACKAGE,
        JUNG_PACKAGE,
        MAX
    }

    public enum STORE_JEWEL {
        CASH_JEWEL1,
        CASH_JEWEL2,
        CASH_JEWEL3,
        CASH_JEWEL4,
        CASH_JEWEL5,
        MAX
    }

    /// <summary>
    /// MAX is 16 here; each TRAINING entry's value depends on its position.
    /// </summary>
    public enum GROWTH_TYPE
    {
        POWER_UP,
        QUEST_REWARD_UP,
        CRITICAL_UP,
        ATTACKSPEED_UP,
        QUEST_TIME,
        DISCOUNT,
        PT_POWER_UP,
        BOOST_FLOOR,
        TRAINING,
        REVIVE_LOAD,
        BUTLER_TRAINING,
        MONK_TRAINING,
        MAGICIAN_TRAINING,
        PRIEST_TRAINING,
        WARLOCK_TRAINING,
        ETERNAL,
        MAX
    }

    /// <summary>
    /// Index of record.PlayerBuffs; the priest's random buff picks 1 or 2, never SPEED_BUFF.
    /// </summary>
    public enum BUFF { SPEED_BUFF, ATTACK_BUFF, CRITICAL_BUFF }

    /// <summary>
    /// Index of record.Delays (ticks left before the next shot).
    /// </summary>
    public enum DELAY { FIRE, CLICK_FIRE }

    /// <summary>
    /// The companions in FriendLevels/FriendDelays order; the warlock (4) is run by RegenManager.
    /// </summary>
    public enum FRIEND_TYPE { BUTLER, MONK, MAGICIAN, PRIEST, WARLOCK }

    /// <summary>
    /// The costumes in CostumeLevels order, also the row order of the COSTUME table.
    /// </summary>
    public enum COSTUME { NORMAL, FROG, SKELETON, ARCHERY, GENERAL, ELF, RAP, MANSOUR, MARINE, DEVIL, BEE, MAGICIAN, MAX }

    public enum DATA { MAX_QUEST_COUNT = 50 }
}
