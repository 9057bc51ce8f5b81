/*
 * Combines IValidation and Prism's IActiveAware with a name and close and deactivate members.
 */
using Rendazo.ApplicationModel.Contracts;
using Microsoft.Practices.Prism;

namespace Rendazo.ApplicationModel
{
    public interface IActiveAwareModuleApplicationController : IValidation, IActiveAware
    {
        string Name { get; }
        void OnClose();
        void RaiseOnDeactivate();
    }
}
