/*
 * Module view models combine init management, validation and a module name.
 */
namespace Rendazo.ApplicationModel.Contracts
{
    public interface IModuleApplicationViewModel : IInitManager, IValidation
    {
        string ModuleApplicationName { get; }
    }
}
