// Stand-in for Prism 5's WeakEventHandlerManager (Microsoft.Practices.Prism.Commands), which no
// registry here serves.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>
    /// Keeps event handlers by weak reference, so a handler nothing else holds is dropped.
    /// </summary>
    public static class WeakEventHandlerManager
    {
        public static void AddWeakReferenceHandler(ref List<WeakReference> handlers, EventHandler handler, int defaultListSize)
        {
            if (handlers == null)
            {
                handlers = new List<WeakReference>(defaultListSize);
            }

            handlers.Add(new WeakReference(handler));
        }

        public static void RemoveWeakReferenceHandler(List<WeakReference> handlers, EventHandler handler)
        {
            handlers?.RemoveAll(reference => reference.Target == null || Equals(reference.Target, handler));
        }

        /// <summary>
        /// Drops the dead handlers, then calls each live one on the calling thread.
        /// </summary>
        public static void CallWeakReferenceHandlers(object sender, List<WeakReference> handlers)
        {
            if (handlers == null)
            {
                return;
            }

            handlers.RemoveAll(reference => !(reference.Target is EventHandler));
            foreach (WeakReference reference in handlers.ToArray())
            {
                (reference.Target as EventHandler)?.Invoke(sender, EventArgs.Empty);
            }
        }
    }
}
