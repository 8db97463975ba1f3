namespace Holoville.HOTween
{
	/// <summary>
	/// Loop type
	/// </summary>
	public enum LoopType {
		/// <summary>
		/// Resets the tween and plays it again
		/// </summary>
		Restart,
		/// <summary>
		/// Tweens from initial to end values and then back from the end to the initial ones
		/// </summary>
		Yoyo,
		/// <summary>
		/// Like Yoyo, with the backwards part inverted
		/// </summary>
		YoyoInverse,
		/// <summary>
		/// Tweens from initial to end values and then starts again from the point at which it ended<para></para>
		/// (for example if you have a tween that goes from 0 to 10 it will tween from 0 to 10, then from 10 to 20, then from 20 to 30, and so on
		/// </summary>
		Incremental
	}
}
