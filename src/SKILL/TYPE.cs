/*
 * Names eleven skills valued 0 to 10, so CRITICAL_3 is 9; MAX, 11, equals their count.
 */
using UnityEngine;
using UI;


namespace SKILL
{
    public enum TYPE
    {
        HUNTER_LUCK,
        QUEST_LEVELUP,
        DOUBLE_SHOT,
        CRITICAL,
        QUEST_REWARD,
        COPY_CHAR,
        CRITICAL_2,
        FRIENDSHIP,
        COWARD,
        CRITICAL_3,
        QUEST_REWARD_UP,
        MAX
    }
}
