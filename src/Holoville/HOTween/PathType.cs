namespace Holoville.HOTween
{
    /// <summary>
    /// Path type used for moving an object along a path (CURVED or LINEAR)
    /// </summary>
    public enum PathType
    {
        /// <summary>
        /// The object moves along the path linearly
        /// </summary>
        Linear,
        /// <summary>
        /// The object moves along the path using a curve
        /// </summary>
        Curved
    }
}
