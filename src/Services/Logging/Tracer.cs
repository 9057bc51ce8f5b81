#region Using Directives

using System;
using System.Security.Permissions;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Rendazo.ApplicationModel.Contracts;

#endregion

namespace Rendazo.ApplicationModel.Services.Logging
{
    /// <summary>
    /// Class Tracer.
    /// </summary>
    public class Tracer : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tracer"/> class.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Tracer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tracer"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Tracer(Category category)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tracer"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="activityId">The activity id.</param>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Tracer(Category category, Guid activityId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tracer"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="instrumentationConfiguration">The instrumentation configuration.</param>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Tracer(Category category, LogWriter writer, IConfigurationSource instrumentationConfiguration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tracer"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="activityId">The activity id.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="instrumentationConfiguration">The instrumentation configuration.</param>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Tracer(Category category, Guid activityId, LogWriter writer, IConfigurationSource instrumentationConfiguration)
        {
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="Tracer"/> is reclaimed by garbage collection.
        /// </summary>
        ~Tracer()
        {
            // This runs only when Dispose was never called. It passes false so that managed
            // members, which may already be finalised, are left alone.
            Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Both paths go through the virtual Dispose(bool), so a subclass overrides one method
            // to cover both explicit disposal and finalisation.
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do. Suppressing it saves
            // a finalisation pass and a second Dispose(false).
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and (optionally) managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources;
        /// <see langword="false"/> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
