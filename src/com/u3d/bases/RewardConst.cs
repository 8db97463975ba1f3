namespace com.u3d.bases
{
    /// <summary>Kinds of rewards that drops carry; a money drop is named "900_00002_amount".</summary>
    public class RewardConst
    {
        public const string MONEY = "00002";
    }
}
