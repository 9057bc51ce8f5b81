/*
 * Forwards region lookups to Prism's static RegionManager: subscribing to UpdatingRegions, and
 * reading the attached region name and region manager values from an element.
 */
using System;
using System.Windows;
using Microsoft.Practices.Prism.Regions;

namespace Rendazo.ApplicationModel.ModelVisualization
{
    internal class DefaultRegionManagerAccessor : IRegionManagerAccessor
    {
        #region Implementation of IRegionManagerAccessor

        public event EventHandler UpdatingRegions
        {
            add { RegionManager.UpdatingRegions += value; }
            remove { RegionManager.UpdatingRegions -= value;}
        }

        public string GetRegionName(DependencyObject element)
        {
            // A null element gives null instead of throwing, and a stored value of another type
            // also comes back as null through the as cast.
            return element?.GetValue(RegionManager.RegionNameProperty) as string;
        }

        public IRegionManager GetRegionManager(DependencyObject element)
        {
            return element?.GetValue(RegionManager.RegionManagerProperty) as IRegionManager;
        }

        #endregion
    }
}
