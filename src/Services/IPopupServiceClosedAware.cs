/*
 * Callback that receives the popup's nullable result after it has closed.
 */
namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupServiceClosedAware
    {
        void OnClosed(bool? result);
    }
}
