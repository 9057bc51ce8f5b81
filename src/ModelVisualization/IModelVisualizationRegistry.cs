/*
 * Registry that pairs model types with view types, lists those registrations and creates a
 * FrameworkElement for a given module view model.
 */
using System.Collections.Generic;
using System.Windows;
using Rendazo.ApplicationModel.Contracts;

namespace Rendazo.ApplicationModel.ModelVisualization
{
    public interface IModelVisualizationRegistry
    {
        void Register<TModel, TView>();
        void Register<TModel, TView>(bool loadCurrently);
        IEnumerable<ModelVisualizationRegistration> ModelVisualizations { get; }
        FrameworkElement CreateVisualization(IModuleApplicationViewModel objectToVisualize);
    }
}
