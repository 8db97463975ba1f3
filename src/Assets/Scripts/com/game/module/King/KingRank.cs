namespace Assets.Scripts.com.game.module.King
{
    /// <summary>Kinds of king ranking reward rows (SysKingRankRewardVo.type): 1 the fight ranking, 2 culture.</summary>
    public class KingRank
    {
        public const byte Culture = 2;
    }
}
