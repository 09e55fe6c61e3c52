/*
 * Declares the value sets that Curvy splines use for control-point heading, Bezier handle modes,
 * clamping at path ends, interpolation type, orientation override and swirl, projection plane,
 * position units, repeat order and update timing. It also declares two interfaces for metadata
 * that can blend toward other metadata by a float factor. The generic interface adds a typed
 * Interpolate next to the object-returning InterpolateObject, so callers that hold only the
 * non-generic type still get a result. Some enums use explicit numbers: ConnectionHeadingEnum sets
 * Minus to -1 and Auto to 2, and the Bezier mode enums use the distinct powers of two 1, 2, 4 and
 * 8.
 */
using System;
using System.Linq;

namespace FluffyUnderware.Curvy
{
    #region A ENUMS


    /// <summary>
    /// The connection heading action. 
    /// </summary>
    public enum ConnectionHeadingEnum : int
    {
        /// <summary>
        /// Heading opposite of the CP's up
        /// </summary>
        Minus = -1,
        /// <summary>
        /// Auto calculated heading
        /// </summary>
        Auto = 2,
        /// <summary>
        /// Sharp/no Heading
        /// </summary>
        Sharp = 0,
        /// <summary>
        /// Heading equals CP's up
        /// </summary>
        Plus = 1
    }

    /// <summary>
    /// Advanced Bezier Control Point Modes
    /// </summary>
    public enum CurvyAdvBezierModeEnum
    {
        /// <summary>
        /// No retransform - Mode drives whole system (Default Unity behaviour)
        /// </summary>
        None = 0,
        /// <summary>
        /// Retransform combined segment controlpoints to not exceed distance to the Direction controlpoints
        /// </summary>
        Direction = 1,
        /// <summary>
        /// Retransform combined segment controlpoints to not exceed distance to the Length controlpoints
        /// </summary>
        Length = 2,
        /// <summary>
        /// Do the retransform (see Direction and Length) even with Combined CPs (if possible)
        /// </summary>
        Combine = 8
    }

    /// <summary>
    /// Bezier Control Point Modes
    /// </summary>
    public enum CurvyBezierModeEnum
    {
        /// <summary>
        /// CP without Direction/Length - Mode drives system
        /// </summary>
        None = 0,
        /// <summary>
        /// CP with Direction
        /// </summary>
        Direction = 1,
        /// <summary>
        /// CP with Length
        /// </summary>
        Length = 2,
        /// <summary>
        /// CP with Connections - Mode drives system via Connection Heading settings
        /// </summary>
        Connections = 4,
        /// <summary>
        /// CP with combined Directions/Lengths
        /// </summary>
        Combine = 8
    }

    /// <summary>
    /// Clamping Modes
    /// </summary>
    public enum CurvyClamping : int
    {
        /// <summary>
        /// Once the end is reached, it stops beyond bounds
        /// </summary>
        Clamp = 0,
        /// <summary>
        /// Once the end is reached, it wraps around
        /// </summary>
        Loop,
        /// <summary>
        /// Once the end is reached, it ping pongs in this direction and back
        /// </summary>
        PingPong
    }

    /// <summary>
    /// Interpolation modes
    /// </summary>
    public enum CurvyInterpolation : int
    {
        /// <summary>
        /// Linear Interpolation : Direct connections
        /// Segment count = SegmentCount
        /// </summary>
        Linear = 0,
        /// <summary>
        /// CatmullRom splines : All control points are used (Non-Bezier).
        /// Segment count = SegmentCount
        /// </summary>
        CatmullRom,
        /// <summary>
        /// TCB Hermite splines - SequenceCount = SegmentCount
        /// </summary>
        TCB,
        /// <summary>
        /// Bezier Curve : Creates a smooth curve between 2 control points. Additional handle points are used for smoothness and tangency.
        /// Segment count = SegmentCount / CardinalPointCount
        /// </summary>
        Bezier
    }

    /// <summary>
    /// Defines the orientation override behavior of a spline.
    /// </summary>
    public enum CurvyOrientation : int
    {
        /// <summary>
        /// No orientation override occurs
        /// </summary>
        None = 0,
        /// <summary>
        /// Orientation is always dynamic, orientation is applied to a spline from the first to the last control point without having to set it manually
        /// </summary>
        Dynamic = 1,
        /// <summary>
        /// Orientation is static, the orientation is overridden with control points set up in this spline and is not modified automatically
        /// </summary>
        Static = 2
    }

    /// <summary>
    /// Defines the orientation override modification behavior of control points in a spline.
    /// <para>The orientation swirl allows to easily define orientation changes throughout multiple control points or just a single one</para>
    /// </summary>
    public enum CurvyOrientationSwirl : int
    {
        /// <summary>
        /// Changes to CP orientations are absolute and won't affect other control points
        /// </summary>
        None = 0,
        /// <summary>
        /// Changes are applied to all control points within the same segment
        /// </summary>
        Segment = 1,
        /// <summary>
        /// Changes are applied to all control points within the same anchor control points group
        /// </summary>
        AnchorGroup = 2,
        /// <summary>
        /// Changes are applied to all control points within the same anchor control points group. Absolutely not relative to the CP modified first
        /// </summary>
        AnchorGroupAbs = 3
    }

    /// <summary>
    /// Plane enum
    /// </summary>
    public enum CurvyPlane : int
    {
        /// <summary>
        /// This is value 0, so an unset CurvyPlane field reads as XY, because int-backed enums
        /// default to zero.
        /// </summary>
        XY = 0,
        /// <summary>
        /// This takes the value 1 implicitly, one above XY, so reordering these members changes the
        /// integer that each name maps to.
        /// </summary>
        XZ,
        /// <summary>
        /// This takes the value 2 implicitly.
        /// </summary>
        YZ
    }

    /// <summary>
    /// Method for handling positions in a spline
    /// </summary>
    public enum CurvyPositionMode : int
    {
        /// <summary>
        /// Use relative T 
        /// </summary>
        Relative = 0,
        /// <summary>
        /// Use the distance beginning with the first control point in world units
        /// </summary>
        WorldUnits
    }

    /// <summary>
    /// Order in which repeating items are picked
    /// </summary>
    public enum CurvyRepeatingOrderEnum : int
    {
        /// <summary>
        /// Random order
        /// </summary>
        Random = 0,
        /// <summary>
        /// One after another
        /// </summary>
        Row = 1
    }

    /// <summary>
    /// Check to see if specified ref variable needs fresh values
    /// </summary>
    public interface ICurvyInterpolatableMetadata : ICurvyMetadata
    {
        /// <summary>
        /// Current Value
        /// </summary>
        object Value { get; }
        /// <summary>
        /// Interpolate between two CurvyTransforms
        /// </summary>
        /// <returns>Result</returns>
        /// <param name="b">Target</param>
        /// <param name="f">Value Factor</param>
        object InterpolateObject(ICurvyMetadata b, float f);
    }

    /// <summary>
    /// Check to see if specified ref variable needs fresh values
    /// </summary>
    public interface ICurvyInterpolatableMetadata<U> : ICurvyInterpolatableMetadata, ICurvyMetadata
    {
        /// <summary>
        /// Interpolate between two CurvyTransforms
        /// </summary>
        /// <returns>Result</returns>
        /// <param name="b">Target</param>
        /// <param name="f">Value Factor</param>
        U Interpolate(ICurvyMetadata b, float f);
    }

    /// <summary>
    /// Method of updating positions
    /// </summary>
    public enum CurvyUpdateMethod : int
    {
        /// <summary>
        /// Update Loop
        /// </summary>
        Update = 0,
        /// <summary>
        /// Late Update
        /// </summary>
        LateUpdate,
        /// <summary>
        /// Update() in synch with Unity Physics. Can Lead to more stable Movements
        /// </summary>
        FixedUpdate
    }


    #endregion


}
