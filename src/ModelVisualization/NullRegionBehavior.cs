/*
 * Region behavior whose Attach does nothing; it only holds whatever Region is assigned to it.
 */
using Microsoft.Practices.Prism.Regions;

namespace Rendazo.ApplicationModel.ModelVisualization
{
    public class NullRegionBehavior : IRegionBehavior
    {
        #region Implementation of IRegionBehavior

        public void Attach()
        {
            
        }

        public IRegion Region { get; set; }

        #endregion
    }
}
