namespace Holoville.HOTween
{
    /// <summary>
    /// Warning level used when creating custom code libraries / extensions of HOTween.
    /// </summary>
	public enum WarningLevel
	{
        /// <summary>
        /// ALL warnings will be muted
        /// </summary>
		None,
		/// <summary>
		/// Only IMPORTANT and ERROR level warnings will be shown.
		/// </summary>
		Important,
        /// <summary>
        /// ALL warnings will be shown.
        /// </summary>
		Verbose
	}
}
