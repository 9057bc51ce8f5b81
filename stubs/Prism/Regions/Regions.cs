// Stand-in for Prism 5's region contracts (Microsoft.Practices.Prism.Regions), which no registry
// here serves. Only the members this library names are here.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// The views held by a region.
    /// </summary>
    public interface IViewsCollection : IEnumerable<object>
    {
    }

    /// <summary>
    /// A named place in the user interface that holds views.
    /// </summary>
    public interface IRegion
    {
    }

    /// <summary>
    /// Holds the regions of a user interface.
    /// </summary>
    public interface IRegionManager
    {
    }

    /// <summary>
    /// Behaviour attached to a region.
    /// </summary>
    public interface IRegionBehavior
    {
        IRegion Region { get; set; }

        void Attach();
    }

    /// <summary>
    /// Reads the region values attached to an element.
    /// </summary>
    public interface IRegionManagerAccessor
    {
        event EventHandler UpdatingRegions;

        string GetRegionName(DependencyObject element);

        IRegionManager GetRegionManager(DependencyObject element);
    }

    /// <summary>
    /// Owner of the attached region values and of the event that asks for regions to be updated.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), null);

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), null);

        public static event EventHandler UpdatingRegions;
    }
}
