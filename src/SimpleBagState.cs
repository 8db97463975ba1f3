/// <summary>
/// 简版背包状态
/// </summary>
public enum SimpleBagState
{
	/// <summary>
	/// BAG is 0 and the default; values run from 0 to 3.
	/// </summary>
	BAG = 0,
	BAG_BODY = 1,
	BAG_STAR_BODY = 2,
	BAG_BODY_GEM = 3,
	/// <summary>One tab: the bag.</summary>
	OneSelect = BAG,
	/// <summary>Two tabs: the bag and the worn equipment.</summary>
	MultiSelect = BAG_BODY


}
