using com.game.manager;

namespace Assets.Scripts.com.game.consts
{
    public static class PlayerConst
    {
        /// <summary>A job id, as the job table (SysRoleBaseInfoVo.JobId) numbers them.</summary>
        public enum PlayerJobConst
        {
        }

        public static string getJobNameById(PlayerJobConst job)
        {
            return BaseDataMgr.instance.GetSysRoleBaseInfo((int)job).Name;
        }

        /// <summary>
        /// The shown name of a property, the language entry "PropertyConst.NAME". With
        /// isMergeAtkName the minimum and maximum of an attack share one name, "PropertyConst.att_p"
        /// or "PropertyConst.att_m".
        /// </summary>
        public static string getPropertyNameById(PropertyConst id, bool isMergeAtkName = false)
        {
            string name = id.ToString();
            if (isMergeAtkName && id >= PropertyConst.att_p_min && id <= PropertyConst.att_m_max)
            {
                name = name.Substring(0, 5);
            }
            return LanguageManager.GetWord("PropertyConst." + name);
        }
    }
}
