using UnityEngine;

namespace GameInit
{
    // The player slots of a match, in the order of CharacterManager's slot arrays.
    public enum eGISlot
    {
        eGISlotOne = 0,
        eGISlotTwo,
        eGISlotThree,
        eGISlotFour,
        eGISlotCount
    };
}
