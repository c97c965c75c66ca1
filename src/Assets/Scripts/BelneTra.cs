/*
 * Declares the character state set, covering movement, attacks, specials, injury and landing, and
 * the input styles that can drive a character, from none through standard, AI, special and pause.
 */
using UnityEngine;
using BelneTraPanel;
using PlayerSlot;

namespace BelneTra
{
    /// <summary>
    /// Each state is a distinct value from 0 to 17 in listed order, so inserting an entry renumbers
    /// every later one.
    /// </summary>
    public enum eCharacterState
    {
        ePSIdle = 0,
        ePSWalk,
        ePSGuard,
        ePSDuck,
        ePSJumpPrep,
        ePSJump,
        ePSInjured,
        ePSStandAttack,
        ePSDuckAttack,
        ePSUpAttack,
        ePSJumpAttack,
        ePSStandSpecial,
        ePSDuckSpecial,
        ePSUpSpecial,
        ePSJumpSpecial,
        ePSFaint,
        ePSLanding,
        ePSMidAirJumping
    };

    public enum ePlayerInputStyle
    {
        ePSNoInput = 0,
        ePSStandard,
        ePSAI,
        ePSSpecial,
        ePSPause
    };

}
