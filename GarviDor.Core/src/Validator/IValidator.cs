/*
 * Validation contract returning a string result; isNeedCheck defaults to true.
 */
namespace GarviDor.Core.Validator
{
    public interface IValidator
    {
        string Validate(object obj, bool isNeedCheck = true);
    }
}
