namespace com.game.module.Manor
{
	/// <summary>
	/// Internal by default. The values follow the phases in order from auction to manor war.
	/// </summary>
	enum ManorStatus
    {
		None         = 0,      // 无
		Auction      = 1,      // 竞价期
		AuctionEnd   = 2,      // 竞价结束
		BuffWar      = 3,      // BUFF战争
		SelectAd     = 4,      // 选城期
		SelectEnd    = 5,      // 选城结束
		ManorWar     = 6,      // 城主战
	}
}
