namespace com.game.consts
{
    /// <summary>Ids the marry-ring screens use; each name ends in its id.</summary>
    public enum MagicNumDef : uint
    {
        STONE_1_ID_100120 = 100120
    }

    public enum FunctionOpenDef : uint
    {
        MARRY_DEVELOP_ID_229 = 229
    }

    public enum SysPriceVoConst : uint
    {
        REBORN_4778 = 4778
    }

    /// <summary>The bag (repos) the marry ring is worn from; its goods replies come with repos 10.</summary>
    public enum BasePackTypeDef
    {
        BAG_TYPE_PACK_MARRY_RING = 10
    }
}
