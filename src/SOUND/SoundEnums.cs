/*
 * Groups sound cues by source in five enums, each ending in MAX equal to its count: BGM 1, ENEMY
 * 3, FRIEND 1, OTHER 4, PLAYER 2.
 */
using UnityEngine;

namespace SOUND
{
    public enum BGM
    {
        NORMAL,
        MAX
    }

    public enum ENEMY
    {
        HITED,
        DEAD,
        CRITICAL_HIT,
        MAX
    }

    public enum FRIEND
    {
        FIREBALL,
        MAX
    }
    public enum OTHER
    {
        UPGRADE,
        COIN,
        REVIVE,
        LUCK,
        MAX
    }

    public enum PLAYER
    {
        ARROW,
        POWERUP,
        MAX
    }
}
