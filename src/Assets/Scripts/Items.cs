/*
 * Declares the item lifecycle states, moving from inactive states (birth, planted, held) through
 * active ones to destruction with or without a possessor.
 */
using System.Xml.Serialization;
using UnityEngine;
using PlayerSlot;
using GameModeObject;
using BelneTra;
using ProjectileBase;

namespace Items
{
    public enum eItemState
    {
        eISBirthInactive = 0,
        eISPlantedInactive,
        eISHeldInactive,
        eISSelfActivate,
        eISEquipped,
        eISAirbornActive,
        eISPlantedActive,
        eISPossessionDestruct,
        eISUnpossessedDestruct,
    };
}
