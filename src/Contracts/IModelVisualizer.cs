/*
 * Combines a WPF view and its module view model in one contract, together with active awareness,
 * region context and validation.
 */
using Rendazo.ApplicationModel.ModelVisualization;
using Rendazo.ApplicationModel.RegionContext;
using Microsoft.Practices.Prism;
using System.Windows;

namespace Rendazo.ApplicationModel.Contracts
{
    public interface IModelVisualizer : IActiveAware, IRegionContextAware, IValidation
    {
        FrameworkElement View { get; }
        IModuleApplicationViewModel ViewModel { get; }
    }
}
