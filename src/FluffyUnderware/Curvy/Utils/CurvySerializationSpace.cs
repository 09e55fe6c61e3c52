/*
 * Declares serialization space choices World, Self and WorldSpline, numbered 0 to 2.
 */
namespace FluffyUnderware.Curvy.Utils
{
    #region + Enums +

    public enum CurvySerializationSpace : int
    {
        World = 0,
        Self,
        WorldSpline
    }
    #endregion
}
