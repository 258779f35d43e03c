/*
 * Requires an address. Null, empty or whitespace-only input, and any non-string object (which
 * becomes null), gets the entry prompt; anything else passes.
 */
namespace GarviDor.Core.Validator
{
    public class AddressValidate : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (string.IsNullOrWhiteSpace(str))
            {
                return "ご住所を入力してください";
            }
            return string.Empty;
        }
    }
}
