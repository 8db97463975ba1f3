/*
 * Stores the equipment-set results confirmed by the server on MeVo. It then notifies listeners
 * with UPDATE_SETLIST or UPDATE_SET, so they can tell which value changed.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Role
{
    class EquipSetMode : BaseMode<EquipSetMode>
    {
        public const byte UPDATE_SETLIST = 1;

        public const byte UPDATE_SET = 2;

        public void OnBuyEquipSet(List<byte> setList)
        {
            // The list replaces the stored one rather than being merged into it.
            MeVo.instance.EquipSetList = setList;
            DataUpdateWithParam(UPDATE_SETLIST, setList);
        }

        public void OnSwitchEquip(byte set)
        {
            MeVo.instance.EquipSet = set;
            DataUpdateWithParam(UPDATE_SET, set);
        }
    }
}
