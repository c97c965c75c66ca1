/*
 * Declares two AI behaviour enums: a core mode, and sub-modes listed in blocks by core mode
 * (Aggressive, InjuryRecovery, Defensive, Scout, Misc). Sub-mode values run on without gaps from 0
 * to 20 across the blocks, so a sub-mode's number alone doesn't say which core mode it belongs to;
 * only its place in the listing does.
 */
using UnityEngine;
using BelneTraPanel;

namespace AI
{
    public enum eAICoreMode
    {
        eAICMAggressive = 0,
        eAICMInjuryRecovery,
        eAICMDefensive,
        eAICMScout,
        eAICMMisc
    };

    public enum eAISubMode
    {
        //Aggressive
        eAISM_A_CloseRange = 0,
        eAISM_A_MediumRange,
        eAISM_A_Snipe,
        eAISM_A_ItemAttack,
        eAISM_A_ChaseTarget,

        //InjuryRecovery
        eAISM_IR_SeekGround,
        eAISM_IR_Revenge,
        eAISM_IR_ResourceGather,
        eAISM_IR_Retreat,
        eAISM_IR_SeekOther,

        //Defensive
            eAISM_D_Retreat,
            eAISM_D_Guard,
            eAISM_D_GatherElementalEnergy,
            eAISM_D_HandleProjectile,
            eAISM_D_Scavenge,

        //Scout
            eAISM_S_Wander,
            eAISM_S_DisruptPlatform,
            eAISM_S_OffensiveItems,
            eAISM_S_RecoveryItems,
            eAISM_S_AssessSnipe,           

        //Misc
            eAISM_M_Idle 

    };
}
