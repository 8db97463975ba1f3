/*
 * Trap role data with a trap type enumeration and a template row that is loaded by TrapId on first
 * read.
 */
using com.game;
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
    public class TrapVo : BaseRoleVo
    {
        public uint TrapId;
        public float delay;

        public bool NeedControlScript = true;

        public enum TrapVoIdType
        {
            TYPE_SOLID = 1,

            TYPE_LOCK = 2,

            TYPE_THING = 3,

            TYPE_BUFF = 4,

            TYPE_CANDY = 5,

            TYPE_COLLECTION = 6,

            TYPE_SKYDROPITEM = 7, // 空投物品

            TYPE_RESOURCE_FIGHT = 8, // 资源战

            TYPE_CRYSTA = 9, // 水晶

            TYPE_MTASK = 10, //多人副本任务

            TYPE_GUILDWAR = 11, //领地战

            TYPE_STARWAR = 12 //星球战
        }

        private SysTrapVo _sysTrapVo;

        public SysTrapVo SysTrapVo
        {
            get
            {
                // The row is fetched once and is not refreshed if TrapId changes later. If the
                // fetch returns null, it is retried on every read.
                if (_sysTrapVo == null)
                {
                    _sysTrapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(TrapId);
                }
                return _sysTrapVo;
            }
        }
    }
}
