using System;
using UnityEngine;
using FluffyUnderware.Curvy.Utils;

namespace FluffyUnderware.Curvy.Generator
{
    #region ### ResourceLoader Interfaces ###

    /// <summary>
    /// To be implemented by custom Module Loaders
    /// </summary>
    public interface ICGResourceLoader
    {
        /// <summary>
        /// Create a new instance of the target Object
        /// </summary>
        /// <param name="module">Requesting CGModule</param>
        /// <param name="context">Optional info provided by the user</param>
        /// <returns>New Object instance</returns>
        Component Create(CGModule module, string context);
        /// <summary>
        /// Destroy an Object that was created by Create()
        /// </summary>
        /// <param name="module">Requesting CGModule</param>
        /// <param name="obj">Object created by the Loader</param>
        /// <param name="context">Optional info provided by the user</param>
        /// <param name="kill"><see cref="DevTools.DTUtility.Destroy"/></param>
        void Destroy(CGModule module, Component obj, string context, bool kill);
    }
    #endregion

    #region ### Input Converter Interfaces ###
    /// <summary>
    /// Input providing external data
    /// </summary>
    public interface IExternalInput
    {
        /// <summary>
        /// Input supports IPE
        /// </summary>
        bool SupportsIPE { get;}
    }

    /// <summary>
    /// A Module with ICGResourceCollection support returns an array of Resources
    /// </summary>
    public interface ICGResourceCollection
    {
        /// <summary>
        /// Number of Resources in this Collection
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Array of Resources provided by the module
        /// </summary>
        Component[] ItemsArray { get; }
    }
    #endregion
}
