/*
 * Names sixty-five bows whose value equals the number in their name, BOW0 as 0 through BOW64 as
 * 64, with MAX at 65 giving the count.
 */
using UnityEngine;
using UI;




namespace WEAPON
{
    public enum WEAPON_TYPE
    {
        BOW0,
        BOW1,
        BOW2,
        BOW3,
        BOW4,
        BOW5,
        BOW6,
        BOW7,
        BOW8,
        BOW9,
        BOW10,
        BOW11,
        BOW12,
        BOW13,
        BOW14,
        BOW15,
        BOW16,
        BOW17,
        BOW18,
        BOW19,
        BOW20,
        BOW21,
        BOW22,
        BOW23,
        BOW24,
        BOW25,
        BOW26,
        BOW27,
        BOW28,
        BOW29,
        BOW30,
        BOW31,
        BOW32,
        BOW33,
        BOW34,
        BOW35,
        BOW36,
        BOW37,
        BOW38,
        BOW39,
        BOW40,
        BOW41,
        BOW42,
        BOW43,
        BOW44,
        BOW45,
        BOW46,
        BOW47,
        BOW48,
        BOW49,
        BOW50,
        BOW51,
        BOW52,
        BOW53,
        BOW54,
        BOW55,
        BOW56,
        BOW57,
        BOW58,
        BOW59,
        BOW60,
        BOW61,
        BOW62,
        BOW63,
        BOW64,
        /// <summary>
        /// An int of 65 casts to MAX and larger ones to unnamed values, since C# does not
        /// range-check enum casts.
        /// </summary>
        MAX
    }
}
