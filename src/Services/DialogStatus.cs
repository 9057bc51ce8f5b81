/*
 * Start and end markers for dialogs and for popups.
 */
namespace Rendazo.ApplicationModel.Services
{ 
    public enum DialogStatus
    {
        DialogStart,
        DialogEnde,
        PopupStart,
        PopupEnde
    }
}
