using System;
using System.Linq;
using UnityEngine;

namespace FluffyUnderware.DevTools
{
    #region ### Pooling Interfaces ###
    /// <summary>
    /// This Interface helps implementing an Object pool
    /// </summary>
    public interface IPoolable
    {
        /// <summary>
        /// Called before an object gets pushed on the pool stack
        /// </summary>
        void OnBeforePush();
        /// <summary>
        /// Called before an object gets popped from the pool stack
        /// </summary>
        void OnAfterPop();
    }
    #endregion
}
