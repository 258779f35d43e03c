/*
 * Validator that accepts everything: it returns an empty string for any input and ignores
 * isNeedCheck.
 */
using GarviDor.Core.Validator;

namespace GarviDor.Core
{
    public class NoNeedCheckValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = false)
        {
            return string.Empty;
        }
    }
}
