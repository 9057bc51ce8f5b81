/*
 * Validates state, given the ValidationReason that triggered the check.
 */
namespace Rendazo.ApplicationModel.Contracts
{
    public interface IValidation
    {
        bool Validate(ValidationReason reason);
    }
}
