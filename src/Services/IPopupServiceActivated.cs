/*
 * Callbacks for when popup-hosted content is activated or deactivated.
 */
namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupServiceActivated
    {
        void Activated();
        void Deactivated();
    }
}
