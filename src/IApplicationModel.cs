/*
 * Contract for the shell model, which holds module application controllers in a Prism views
 * collection. It exposes commands to activate or close them, either by controller or by name, and
 * a validation entry point.
 */
using Rendazo.ApplicationModel.Contracts;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Input;

namespace Rendazo.ApplicationModel
{
    public interface IApplicationModel
    {
        void AddMainModuleApplication(IActiveAwareModuleApplicationController activeAwareModuleApplicationController);
        IViewsCollection ModuleApplications { get; }
        ICommand ActivateModuleApplicationCommand { get; }
        ICommand CloseModuleApplicationCommand { get; }
        ICommand ActivateModuleApplicationByNameCommand { get; }
        ICommand CloseModuleApplicationByNameCommand { get; }

        /// <summary>
        /// Method counterparts to the activate and close commands, taking the controller itself.
        /// </summary>
        void ActivateModuleApplication(IActiveAwareModuleApplicationController moduleApplication);
        void CloseModuleApplication(IActiveAwareModuleApplicationController moduleApplication);

        bool Validate(ValidationReason reason);
    }
}
