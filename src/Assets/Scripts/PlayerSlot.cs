/*
 * Declares the per-slot choices: the character picked, whether a player or the AI controls the
 * slot, and the stage.
 */
using UnityEngine;

namespace PlayerSlot
{
    /// <summary>
    /// Kaizen through Zieque have the same numbers, 1 to 8, as in eCharacterPanel, with 0 as the
    /// null entry.
    /// </summary>
    public enum eCMChar
    {
        eCMCNull = 0,
        eCMCKaizen,
        eCMCHina,
        eCMCNekuen,
        eCMCMana,
        eCMCPsyren,
        eCMCMiroi,
        eCMCDrake,
        eCMCZieque
    };

    public enum eCMInput
    {
        eCMINull = 0,
        eCMIPlayer,
        eCMIAI
    };

    /// <summary>
    /// Unlike the other enums here, this one has no null entry: its value 0 is a real stage.
    /// </summary>
    public enum eStage
    {
        eSMrBishounenDojo = 0,
        eSKaizenHonden,
        eSHinaOpera,
        eSNekuenCaravan,
        eSManaFactory,
        eSPsyrenCarnival,
        eSMiroiCastle,
        eSDrakeGrotto,
        eSZiequePark,
        eSElitestIvoryTower
    };
}
