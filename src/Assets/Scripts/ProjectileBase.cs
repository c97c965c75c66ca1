/*
 * Declares the elements and status ailments used by projectiles. eElement keeps two separate low
 * values, a null at 0 and NA at 1; eAilment uses 0 for no ailment.
 */
using UnityEngine;
using PlayerSlot;
using BelneTra;

namespace ProjectileBase
{
    public enum eElement
    {
        eElementNULL = 0,
        eElementNA,
        eElementWind,
        eElementFire,
        eElementWater,
        eElementEarth,
        eElementExistence,
        eElementPsychic,
        eElementElectric,
        eElementVoid
    };

    public enum eAilment
    {
        eAilNA = 0,
        eAilParalyze,
        eAilBurn,
        eAilMystify,
        eAilSlump,
        eAilPoison,
        eAilBurden,
        eAilDizzy
    };
}
