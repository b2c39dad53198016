/*
 * Names fifty quest slots whose values run from 0 to 49, with MAX equal to 50, the same count as
 * DATA.MAX_QUEST_COUNT in PLAYER.
 */
using UnityEngine;
using UI;

namespace QUEST
{
    public enum QUESTINFO
    {
        /// <summary>
        /// Names count from one but values from zero, so QUEST_1 is 0 and QUEST_50 is 49; index n
        /// maps to QUEST_(n+1).
        /// </summary>
        QUEST_1,
        QUEST_2,
        QUEST_3,
        QUEST_4,
        QUEST_5,
        QUEST_6,
        QUEST_7,
        QUEST_8,
        QUEST_9,
        QUEST_10,
        QUEST_11,
        QUEST_12,
        QUEST_13,
        QUEST_14,
        QUEST_15,
        QUEST_16,
        QUEST_17,
        QUEST_18,
        QUEST_19,
        QUEST_20,
        QUEST_21,
        QUEST_22,
        QUEST_23,
        QUEST_24,
        QUEST_25,
        QUEST_26,
        QUEST_27,
        QUEST_28,
        QUEST_29,
        QUEST_30,
        QUEST_31,
        QUEST_32,
        QUEST_33,
        QUEST_34,
        QUEST_35,
        QUEST_36,
        QUEST_37,
        QUEST_38,
        QUEST_39,
        QUEST_40,
        QUEST_41,
        QUEST_42,
        QUEST_43,
        QUEST_44,
        QUEST_45,
        QUEST_46,
        QUEST_47,
        QUEST_48,
        QUEST_49,
        QUEST_50,
        MAX
    }
}
