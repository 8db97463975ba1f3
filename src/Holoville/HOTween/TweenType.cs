namespace Holoville.HOTween
{
    /// <summary>
    /// Tween type (TO or FROM). Used for private purposes, but can be useful when creating extensions.
    /// </summary>
    public enum TweenType
    {
        /// <summary>
        /// Tweens TO the value
        /// </summary>
        To,
        /// <summary>
        /// Tweens FROM the value
        /// </summary>
        From
    }
}
