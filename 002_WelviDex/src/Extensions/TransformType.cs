namespace WelviDex.Extensions
{
    /// <summary>
    /// Describes how a transform matrix should handle translation
    /// </summary>
    public enum TransformType
    {
        /// <summary>
        /// Translation will be applied to vector
        /// </summary>
        Point,
        /// <summary>
        /// Translation will *not* be applied to vector
        /// </summary>
        Direction,
        /// <summary>
        /// Translation *might* be applied to vector
        /// </summary>
        Vector
    }
}
