/*
 * Declares a contract for objects that create their own automation IDs.
 */
namespace Rendazo.ApplicationModel.AutomationId
{
    public interface IAutomationIdProvider
    {
        void CreateAutomationIds();
    }
}
