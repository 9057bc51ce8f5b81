/*
 * Callback for when popup content has finished rendering.
 */
namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupServiceContentRendered
    {
        void ContentRendered();
    }
}
