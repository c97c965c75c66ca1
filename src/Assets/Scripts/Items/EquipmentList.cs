using UnityEngine;

namespace Items
{
    // Item type ids, as ItemBase.GetItemTypeID() gives them: -1 is no item.
    public enum EquipmentList
    {
        /// <summary>
        /// ItemZiequeZapper stores these cast to int in m_iItemTypeID.
        /// </summary>
        eEquipmentNone = -1,
        eEquipmentMysticMask = 2,
        eEquipmentZiequeZapper = 3
    };
}
