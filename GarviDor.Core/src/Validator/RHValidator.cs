/*
 * Requires a non-blank string; a non-string object becomes null and is rejected.
 */
namespace GarviDor.Core.Validator
{
    public class RHValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (string.IsNullOrWhiteSpace(str))
            {
                return "rh型を入力してください";
            }
            return string.Empty;
        }
    }
}
