/*
 * Names twelve info panels and twelve stat text slots; each enum's MAX is 12.
 */
using UnityEngine;
using UI;
using PLAYER;
using QUEST;

namespace UI
{
    public enum PANEL
    {
        QUEST,
        WEAPON,
        FRIEND,
        GROWTH,
        STORE,
        REVIVE,
        SKILL,
        STAT,
        RANKING,
        COSTUME,
        EVENT,
        DUNGEON,
        MAX
    }

    /// <summary>
    /// The order differs from RECORD, so MAX_STAGE is 1 here but 0 there, and ACCUM_GOLD has no
    /// RECORD entry; the two enums' values don't convert into each other.
    /// </summary>
    public enum STAT_TEXT
    {
        PLAY_TIME,
        MAX_STAGE,
        ATTACK,
        RIVIVE_COUNT,
        ACCUM_STAGE,
        ACCUM_POINT,
        ACCUM_GOLD,
        ACCUM_JEWEL,
        CRITICAL_PER,
        CRITICAL_ATTACK,
        MONK_ATTACK,
        MAGIC_ATTACK,
        MAX
    }
}
