using System;

namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Possible value clamping modes
    /// </summary>
    public enum DTValueClamping : int
    {
        /// <summary>
        /// Value can't overrun
        /// </summary>
        None=0,
        /// <summary>
        /// Minimum value
        /// </summary>
        Min,
        /// <summary>
        /// Maximum Value
        /// </summary>
        Max,
        /// <summary>
        /// Minimum and Maximum Value
        /// </summary>
        Range
    }
}
