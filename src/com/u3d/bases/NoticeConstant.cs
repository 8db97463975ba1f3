namespace com.u3d.bases
{
    /// <summary>Kinds of monsters (SysMonsterVo.type) and the local player's data codes that monsters raise.</summary>
    public class NoticeConstant
    {
        public enum MONSTERTYPE
        {
            JINGZHI = 2,
            TOUMING = 3,
            JINGYING = 4,
            HUNLUAN = 5,
            BOSSRUN = 6
        }

        public enum MeVoFilter
        {
            SkillWarning = 201,
            WarningChanged = 202
        }
    }
}
