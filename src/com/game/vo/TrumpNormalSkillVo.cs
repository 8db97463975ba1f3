/*
 * Pairs a skill id and an open flag with that skill's base data, which is fetched from BaseDataMgr
 * on the first read of skillInfo and then cached.
 */
using com.game.data;
using com.game.manager;

namespace com.game.vo
{
    /// <summary>
    /// 将领普通技能vo
    /// </summary>
    public class TrumpNormalSkillVo
    {
        private SysSkillBaseVo _skillInfo;
        public uint id;
        public bool isOpen;

        public SysSkillBaseVo skillInfo
        {
            get
            {
                // A null lookup result is not cached, so each later read repeats the lookup.
                if (_skillInfo == null)
                {
                    _skillInfo = BaseDataMgr.instance.GetSysSkillBaseVo(this.id);
                }
                return _skillInfo;
            }
        }
    }
}
