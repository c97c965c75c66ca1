/*
 * Enumerates the gameplay modes, numbered 0 to 6 in listed order.
 */
using UnityEngine;
using PlayerSlot;

namespace GameModeObject
{
    public enum eGamePlayMode
    {
        eGPMLives = 0,
        eGPMTimer,
        eGPMTether,
        eGPMProwess,
        eGPMBounty,
        eGPMShopper,
        eGPMXPDrive
    }
}
