/*
 * Reasons passed to IValidation.Validate and IApplicationModel.Validate, naming the triggering
 * action.
 */
namespace Rendazo.ApplicationModel.Contracts
{
    public enum ValidationReason
    {
        OpenModule,
        CloseModule,
        ChangeTab,
        None
    }
}
