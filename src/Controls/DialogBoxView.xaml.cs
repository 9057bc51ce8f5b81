using System.Windows;
using System.Windows.Controls;

namespace Rendazo.ApplicationModel.Controls
{
    public partial class DialogBoxView : WindowExtHost
    {
        #region Construction and Disposition

        /// <summary>
        /// InitializeComponent builds the XAML tree; its bindings read HeaderIcon, Header,
        /// Description, AdditionalInfo, Options, ShowCancelButton, AbschaltbarCheckbox and
        /// AbschaltbarChecked from the DataContext, and its buttons run SelectOptionCommand.
        /// </summary>
        public DialogBoxView()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        #endregion
    }
}
