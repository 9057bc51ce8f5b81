/*
 * Describes a dialog box's title, texts, icon, cancel button and option collection, and exposes
 * the selected option as Result. IPopupService.ShowDialogBox takes this model and returns an
 * IDialogBoxOption.
 */
using System.Windows.Media;

namespace Rendazo.ApplicationModel.Controls
{
    public interface IDialogBoxViewModel
    {
        string Title { get; set; }
        string Header { get; set; }
        string Description { get; set; }
        bool ShowCancelButton { get; set; }
        ImageSource HeaderIcon { get; set; }
        DialogBoxOptionCollection Options { get; }
        IDialogBoxOption Result { get; }
        bool AbschaltbarChecked { get; set; }
        bool AbschaltbarCheckbox { get; set; }
    }
}
