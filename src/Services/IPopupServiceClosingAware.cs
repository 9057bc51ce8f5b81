/*
 * Closing callback that takes the pending nullable result and returns a bool.
 */
namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupServiceClosingAware
    {
        bool OnClosing(bool? result);
    }
}
