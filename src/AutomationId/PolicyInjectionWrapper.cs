/*
 * Creates automation IDs for WPF elements that implement IAutomationIdProvider by calling
 * CreateAutomationIds through a Policy Injection proxy, so configured handlers run around it. An
 * element that is not loaded yet is handled when its Loaded event fires.
 */
using System.Linq;
using System.Windows;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;

namespace Rendazo.ApplicationModel.AutomationId
{
    public class PolicyInjectionWrapper
    {
        /// <summary>
        /// Static and false by default, so Wrap does nothing on any instance until this is set.
        /// </summary>
        public static bool MakeAutomationIds { get; set; }

        public void Wrap(FrameworkElement fe)
        {
            if (!MakeAutomationIds)
                return;

            if (fe == null)
                return;

            if (fe.IsLoaded)
            {
                CreateAutomationIds(fe);
            }
            else
            {
                fe.Loaded += OnFrameworkElementLoaded;
            }
        }

        private void OnFrameworkElementLoaded(object sender, RoutedEventArgs e)
        {
            CreateAutomationIds(sender);
        }

        private static void CreateAutomationIds(object sender)
        {
            var el = sender as FrameworkElement;
            if (el == null)
                return;

            if (el.GetType().GetInterfaces().Contains(typeof (IAutomationIdProvider)))
                PolicyInjection.Wrap<IAutomationIdProvider>(el).CreateAutomationIds();
        }
    }
}
