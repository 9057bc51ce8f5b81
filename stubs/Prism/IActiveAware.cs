// Stand-in for Prism 5's IActiveAware (Microsoft.Practices.Prism), which no registry here serves.
using System;

namespace Microsoft.Practices.Prism
{
    /// <summary>
    /// An object that knows whether it is active and tells when that changes.
    /// </summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
