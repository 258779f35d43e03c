/*
 * Accepts any non-blank blood type string. A null, empty or whitespace-only value returns the
 * prompt to enter one.
 */
using GarviDor.Core.Validator;

namespace GarviDor
{
    public class BloodValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var blood = obj as string;
            if (string.IsNullOrWhiteSpace(blood)) { return "血液型を入力してください"; }

            return string.Empty;
        }
    }
}
