using System.Windows.Controls;

namespace Rendazo.ApplicationModel.ModelVisualization
{
    /// <summary>
    /// Interaction logic for EmptyControl.xaml
    /// </summary>
    public partial class EmptyControl : UserControl
    {
        /// <summary>
        /// A UserControl whose XAML declares no content.
        /// </summary>
        public EmptyControl()
        {
            InitializeComponent();
        }
    }
}
