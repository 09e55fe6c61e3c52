/*
 * Defines interfaces for generator modules that answer data requests on demand, and the path
 * variant adds its length and whether it is closed.
 */
using FluffyUnderware.Curvy.Utils;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// To be implemented by modules that provide additional requestable data
    /// </summary>
    public interface IOnRequestProcessing
    {
        /// <summary>
        /// The requests are taken through params, so callers may pass none, an array or a list of
        /// arguments.
        /// </summary>
        CGData[] OnSlotDataRequest(CGModuleInputSlot requestedBy, CGModuleOutputSlot requestedSlot, params CGDataRequestParameter[] requests);
    }
    /// <summary>
    /// To be implemented by modules that provide path data
    /// </summary>
    public interface IOnRequestPath : IOnRequestProcessing
    {
        /// <summary>
        /// Length of the path
        /// </summary>
        float PathLength { get; }
        /// <summary>
        /// Path is closed
        /// </summary>
        bool PathIsClosed { get; }
        
    }


}
