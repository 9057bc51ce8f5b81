/*
 * Exposes a Prism observable region context whose value is typed as object.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Regions;

namespace Rendazo.ApplicationModel.RegionContext
{
    public interface IRegionContextAware
    {
        ObservableObject<object> RegionContext { get; }
    }
}
