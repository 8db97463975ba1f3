namespace com.game.module.Guide {
	/// <summary>
	/// Starts at 1; the comments UpLeft "up" and DownLeft "down" go by the member names.
	/// </summary>
	public enum GuideShowType {
		UpRight=1	, // UPRight
		DownRight = 2, // DownRight
		UpLeft = 3, // up
		DownLeft = 4 // down
	}
}
