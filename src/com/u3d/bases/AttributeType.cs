namespace com.u3d.bases
{
    /// <summary>A role's kind as its vo's Type gives it.</summary>
    public enum AttributeType
    {
        eAtPlayerRole = com.game.vo.EntityType.EntityType_Player,
        eAtMonster = com.game.vo.EntityType.EntityType_Monster,
        eAtTreasure = com.game.vo.EntityType.EntityType_Pet
    }
}
