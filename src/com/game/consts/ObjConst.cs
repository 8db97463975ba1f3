using com.game.vo;

namespace com.game.consts
{
    /// <summary>Display types (DisplayVo.Type) that the buff code tells apart; a trump stands as a pet.</summary>
    public class ObjConst
    {
        public const int PLAYER = EntityType.EntityType_Player;
        public const int MONSTER = EntityType.EntityType_Monster;
        public const int TRUMP = EntityType.EntityType_Pet;
    }
}
