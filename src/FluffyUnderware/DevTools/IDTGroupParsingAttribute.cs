using System;
using UnityEngine;

namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Group Parsing Attribute
    /// </summary>
    public interface IDTGroupParsingAttribute
    {
        /// <summary>
        /// Path identifying which group this belongs to
        /// </summary>
        string Path { get;}
    }
}
