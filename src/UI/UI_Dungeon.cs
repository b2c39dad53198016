/*
 * Names event and dungeon panels and five timed checks, CHECKTIME, whose MAX is 5.
 */
using UnityEngine;
using UI;
using PLAYER;

namespace UI
{
    public enum EVENTPANEL
    {
        /// <summary>
        /// Starting at -1 keeps CONNECT at 0 and MAX at 2, the count of real panels.
        /// </summary>
        NONE = -1,
        CONNECT,
        COUPON,
        MAX
    }
    public enum DUNGEONPANEL
    {
        DUNGEON,
        TRASURE,
        MAX
    }

    public enum CHECKTIME
    {
        ADS_JEWEL,
        ADS_GOLD,
        ADS_SPEED,
        ADS_POWER,
        DUNGEON_ENTER,
        MAX
    }
}
