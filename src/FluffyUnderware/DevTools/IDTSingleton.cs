namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Implemented by all Singletons 
    /// </summary>    
    public interface IDTSingleton
    {
        /// <summary>
        ///Handle cleanup if a singleton gets created twice
        /// </summary>
        /// <param name="newInstance"></param>        
        void MergeDoubleLoaded(IDTSingleton newInstance);
    }
}
