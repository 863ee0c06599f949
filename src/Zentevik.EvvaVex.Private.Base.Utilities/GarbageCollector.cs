using System;

namespace Zentevik.EvvaVex.Private.Base.Utilities
{
    /// <summary>
    /// Lets the wrappers free the COM objects that detached adapters and released pointers leave behind.
    /// </summary>
    public static class GarbageCollector
    {
        /// <summary>
        /// Asks the garbage collector for a collection, when it finds one worth doing.
        /// </summary>
        public static void SuggestCleanup()
        {
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized);
        }

        /// <summary>
        /// Collects now and waits until the finalizers have run.
        /// </summary>
        public static void SuggestCleanupNow()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
