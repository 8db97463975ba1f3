/// <summary>
/// 奖励的状态
/// </summary>
public enum StatusReward:byte
{
    /// <summary>
    /// Byte-backed; canNotGet is 0, so an unset status cannot be claimed.
    /// </summary>
    canNotGet=0,//0不能领取
    Get=1,//1可领取
    hadGet=2//2已经领取
}
