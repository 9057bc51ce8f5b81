// Stand-in for Prism 5's WeakEventHandlerManager (Microsoft.Practices.Prism.Commands), which no
// registry here serves. It keeps event handlers by weak reference, each with the
// SynchronizationContext that was current when it was added, and calls a handler raised on
// another thread through that context, so a UI control's handler runs on the UI thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>
    /// Keeps event handlers by weak reference, so a handler nothing else holds is dropped.
    /// </summary>
    public static class WeakEventHandlerManager
    {
        /// <summary>
        /// A weak reference to a handler with the synchronization context it was added under.
        /// </summary>
        private sealed class HandlerReference : WeakReference
        {
            public HandlerReference(EventHandler handler) : base(handler)
            {
                Context = SynchronizationContext.Current;
            }

            public SynchronizationContext Context { get; }
        }

        public static void AddWeakReferenceHandler(ref List<WeakReference> handlers, EventHandler handler, int defaultListSize)
        {
            if (handlers == null)
            {
                handlers = new List<WeakReference>(defaultListSize);
            }

            handlers.Add(new HandlerReference(handler));
        }

        public static void RemoveWeakReferenceHandler(List<WeakReference> handlers, EventHandler handler)
        {
            handlers?.RemoveAll(reference => reference.Target == null || Equals(reference.Target, handler));
        }

        /// <summary>
        /// Drops the dead handlers, then calls each live one: posted to the context it was added
        /// under when that is another than the current one, otherwise directly.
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
                var handler = reference.Target as EventHandler;
                var context = (reference as HandlerReference)?.Context;
                if (handler == null)
                {
                    continue;
                }

                if (context != null && context != SynchronizationContext.Current)
                {
                    context.Post(state => handler(sender, EventArgs.Empty), null);
                }
                else
                {
                    handler(sender, EventArgs.Empty);
                }
            }
        }
    }
}
