/*
 * Declares the option sets that generator modules use: whether a reference comes from another
 * module or from the module itself, which physics collider to add, whether U or V is meant, how a
 * stretched profile keeps its aspect ratio, and a yes/no/auto switch. Every member is numbered
 * implicitly from 0, so the order of declaration fixes each stored value.
 */
using System.Linq;
using FluffyUnderware.Curvy.Utils;

namespace FluffyUnderware.Curvy.Generator
{
    #region ### Enums ###
    /// <summary>
    /// Source of a reference
    /// </summary>
    public enum  CGReferenceMode
    {
        /// <summary>
        /// Reference is taken from another module
        /// </summary>
        Source,
        /// <summary>
        /// Reference is the module itself
        /// </summary>
        Self
    }
    /// <summary>
    /// Default physics collider type
    /// </summary>
    public enum CGColliderEnum
    {
        /// <summary>
        /// No collider
        /// </summary>
        None,
        ///<summary>
        /// MeshCollider
        /// </summary>
        Mesh,
        ///<summary>
        /// BoxCollider
        /// </summary>
        Box,
        /// <summary>
        /// SphereCollider
        /// </summary>
        Sphere

    }
    /// <summary>
    /// Specifies the usage of U or V
    /// </summary>
    public enum CGUVEnum
    {
        /// <summary>
        /// U is 0, so a CGUVEnum field that is never set reads as U.
        /// </summary>
        U,
        /// <summary>
        /// V takes the value 1 implicitly.
        /// </summary>
        V
    }
    /// <summary>
    /// Defines how a Profile keeps it's aspect ratio when being stretched
    /// </summary>
    public enum CGKeepAspectMode
    {
        /// <summary>
        /// No keeping - profile is filled
        /// </summary>
        Off,
        /// <summary>
        /// Scale U
        /// </summary>
        ScaleU,
        /// <summary>
        /// Scale V
        /// </summary>
        ScaleV
    }
    /// <summary>
    /// Specifies a Yes/No switch, but including the ability to do something automatic
    /// </summary>
    public enum CGYesNoAuto
    {
        /// <summary>
        /// Yes
        /// </summary>
        Yes,
        /// <summary>
        /// No
        /// </summary>
        No,
        /// <summary>
        /// Auto (number of item-related) 
        /// </summary>
        Auto
    }
    #endregion
}
