namespace FluffyUnderware.DevTools
{
    #region ### GUI ###
    /// <summary>
    /// Message Types for Info Boxes
    /// </summary>
    public enum DTMessageType
    {
        /// <summary>
        /// No special Info
        /// </summary>
        None,
        /// <summary>
        /// Information
        /// </summary>
        Info,
        /// <summary>
        /// Warning
        /// </summary>
        Warning,
        /// <summary>
        /// Error
        /// </summary>
        Error
    }
    #endregion
}
