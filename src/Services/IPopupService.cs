/*
 * Shows view models in modal dialogs or popups, with optional PopupArgs, and shows dialog boxes
 * built from an IDialogBoxViewModel. Dialogs return a nullable bool, and dialog boxes return the
 * chosen option. It can also raise, measure or close the hosting window.
 */
using Rendazo.ApplicationModel.Controls;
using System.Windows;

namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupService
    {
        void BringInFront();
        void ClosePopupService(bool result);
        bool? ShowViewModelInDialog(object viewModel);
        bool? ShowViewModelInDialog(object viewModel, PopupArgs popupArgs);
        Size GetActualWindowSize();
        void ShowViewModelInPopup(object viewModel, PopupArgs popupArgs);
        IDialogBoxOption ShowDialogBox(IDialogBoxViewModel viewModel);
        IDialogBoxOption ShowDialogBox(IDialogBoxViewModel viewModel, PopupArgs popupArgs);
        IDialogBoxOption ShowDialogBox(IDialogBoxViewModel viewModel, bool showInTaskbar);
    }
}
