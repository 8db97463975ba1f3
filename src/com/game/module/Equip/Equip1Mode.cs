// UTF8编码，中文注释
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.net;
using Proto;

namespace Com.Game.Module.Equip
{
    public class Equip1Mode : BaseMode<Equip1Mode>
    {
        public uint IdPro;
        public byte Rate;
        public bool StrenResult = false;
        public readonly int UPDATE_EQUIP_DESTORY = 1;

        public void UpdateEquipDestroy()
        {
            // Raised by Equip1Control after a successful destroy reply when no view callback is
            // set.
            this.DataUpdate(UPDATE_EQUIP_DESTORY);
        }
    }
}
