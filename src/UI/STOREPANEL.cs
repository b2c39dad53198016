/*
 * Names the four store panels, valued 0 to 3; MAX is 4.
 */
using UnityEngine;
using UI;
using SimpleJSON;
using PLAYER;

namespace UI
{
    public enum STOREPANEL
    {
        ITEM,
        JEWELSTORE,
        PACKAGE,
        GEM_CHARG,
        MAX
    }
}
