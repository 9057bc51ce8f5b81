/*
 * Collects bindings of module view models to named regions, each flagged for removal if the main
 * region deactivates. It also holds an IActiveAware object to monitor and can remove all bindings.
 */
using System.Collections.Generic;
using Rendazo.ApplicationModel.Contracts;
using Microsoft.Practices.Prism;

namespace Rendazo.ApplicationModel.ViewToRegionBinding
{
    public interface IViewToRegionBinder
    {
        void Add(string regionName, IModuleApplicationViewModel view, bool removeIfMainRegionDeactivates);
        void RemoveAll();
        IActiveAware ObjectToMonitor { get; set; }
        IEnumerable<ViewRegionBinding> Bindings { get; }
    }
}
