using System.Windows;
using System.Windows.Controls;

namespace Rendazo.ApplicationModel.Controls
{
    public partial class DialogBoxView : WindowExtHost
    {
        #region Construction and Disposition

        /// <summary>
        /// InitializeComponent builds the XAML tree; its bindings read Header, Description and
        /// AdditionalInfo from the DataContext.
        /// </summary>
        public DialogBoxView()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        #endregion
    }
}
