namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Specifies where the target axis is oriented
    /// </summary>
    public enum OrientationAxisEnum : int
    {
        /// <summary>
        /// Upwards
        /// </summary>
        Up = 0,
        /// <summary>
        /// Downwards
        /// </summary>
        Down,
        /// <summary>
        /// Forward
        /// </summary>
        Forward,
        /// <summary>
        /// Backwards
        /// </summary>
        Backward,
        /// <summary>
        /// Left
        /// </summary>
        Left,
        /// <summary>
        /// Right
        /// </summary>
        Right
    }

    /// <summary>
    /// Defines a target axis orientation mode
    /// </summary>
    public enum OrientationModeEnum : int
    {
        /// <summary>
        /// No orientation support
        /// </summary>
        None = 0,
        /// <summary>
        /// Orientation follows <see cref="CurvyControlPoint.Orientation"/>
        /// </summary>
        Orientation,
        /// <summary>
        /// Orientation is calculated based on the spline tangent
        /// </summary>
        Tangent
    }
}
