using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;

namespace com.game.module.SkillViewNew {
    /// <summary>
    /// Upgrade checks shared by the skill tabs; a failed check shows its own message.
    /// </summary>
    public static class SkillViewLogic {
        /// <summary>
        /// True when the skill has a next level, the player has reached that level's required
        /// level, and the gold cost is held.
        /// </summary>
        public static bool CheckSkillCanUpgrade(SysSkillBaseVo vo) {
            if (vo == null) return false;
            SysSkillBaseVo nextVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)vo.next);
            if (nextVo == null) {
                MessageManager.Show(LanguageManager.GetWord("SkillViewNormal_1200"));
                return false;
            }
            if (nextVo.lvl > MeVo.instance.Level) {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_100"));
                return false;
            }
            if (!IsMoneyEnough(vo)) {
                ErrorCodeManager.ShowError(4);
                return false;
            }
            return true;
        }

        // The cost is the skill's beiley in gold, as the normal tab shows it.
        public static bool IsMoneyEnough(SysSkillBaseVo vo) {
            return MeVo.instance.gold >= (ulong)vo.beiley;
        }
    }
}
