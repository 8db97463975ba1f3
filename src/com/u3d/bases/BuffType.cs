namespace com.u3d.bases
{
    /// <summary>Kinds of buffs (SysBuffVo.type) that change a role's figure.</summary>
    public enum BuffType
    {
        MONSTER_CHANGE_BUFF = 1
    }
}
