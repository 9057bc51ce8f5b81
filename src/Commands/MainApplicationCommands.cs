using Microsoft.Practices.Prism.Commands;

namespace Rendazo.ApplicationModel.Commands
{
    /// <summary>
    /// Shared static Prism CompositeCommands, one set per AppDomain; executing one runs every
    /// command registered into it. The instance constructor adds nothing, as all members are
    /// static.
    /// </summary>
    public class MainApplicationCommands
    {
        public MainApplicationCommands() { }

        public static CompositeCommand SendModuleApplicationEventCommand { get; } = new CompositeCommand();
        public static CompositeCommand ActivateModuleApplicationApplicationCommand { get; } = new CompositeCommand();
        public static CompositeCommand ActivateModuleApplicationByNameApplicationCommand { get; } = new CompositeCommand();
        public static CompositeCommand CloseModuleApplicationApplicationCommand { get; } = new CompositeCommand();
        public static CompositeCommand CloseModuleApplicationByNameApplicationCommand { get; } = new CompositeCommand();
        public static CompositeCommand CloseModuleApplicationByModelVisualizerApplicationCommand { get; } = new CompositeCommand();
        public static CompositeCommand ChangeApplicationStyleCommand { get; } = new CompositeCommand();
        public static CompositeCommand ExitApplicationCommand { get; } = new CompositeCommand();
        public static CompositeCommand CloseAllModuleApplicationsCommand { get; } = new CompositeCommand();
        public static CompositeCommand RaiseOnDeactivateCommand { get; } = new CompositeCommand();
    }
}
