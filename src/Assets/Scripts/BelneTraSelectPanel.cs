/*
 * Lists the character select panel entries: a locked slot, eight characters, then a random pick.
 */
using UnityEngine;
using PlayerSlot;

namespace BelneTraPanel
{
    public enum eCharacterPanel
    {
        eCPLocked = 0,
        eCPKaizen,
        eCPHina,
        eCPNekuen,
        eCPMana,
        eCPPsyren,
        eCPMiroi,
        eCPDrake,
        eCPZieque,
        eCPRandom
    };
}
