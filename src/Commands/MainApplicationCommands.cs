/*
 * Acts as a meeting point between modules: a module registers its own command into one of these
 * composites, and any code that executes that composite reaches it without knowing the module.
 */
namespace Rendazo.ApplicationModel.Commands
{
    /// <summary>
    /// Shared static composite commands, one set per AppDomain; executing one runs every
    /// command registered into it. The instance constructor adds nothing, as all members are
    /// static.
    /// </summary>
    public class MainApplicationCommands
    {
        public MainApplicationCommands() { }

        /// <summary>
        /// Each property is get-only and initialized once, so the same instance is returned for the
        /// whole run, and registrations on it last until UnregisterCommand is called.
        /// </summary>
        public static CompositeCommandReplacement SendModuleApplicationEventCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement ActivateModuleApplicationApplicationCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement ActivateModuleApplicationByNameApplicationCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement CloseModuleApplicationApplicationCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement CloseModuleApplicationByNameApplicationCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement CloseModuleApplicationByModelVisualizerApplicationCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement ChangeApplicationStyleCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement ExitApplicationCommand { get; } = new CompositeCommandReplacement();
        public static CompositeCommandReplacement CloseAllModuleApplicationsCommand { get; } = new CompositeCommandReplacement();
        /// <summary>
        /// As with the others, CanExecute on this composite is false until at least one command is
        /// registered into it.
        /// </summary>
        public static CompositeCommandReplacement RaiseOnDeactivateCommand { get; } = new CompositeCommandReplacement();
    }
}
