/*
 * Checks a postal code in two steps, digits only and then length, with a separate message for each
 * so the user sees which rule failed.
 */
using System.Text.RegularExpressions;

namespace GarviDor.Core.Validator
{
    public class ZipCodeNullableValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            // Blank input always passes. Otherwise exactly seven half-width digits are required.
            if (string.IsNullOrWhiteSpace(str))
            {
                return string.Empty;
            }
            if (!Regex.IsMatch(str, @"^[0-9]+\z"))
            {
                return "郵便番号は半角数字で入力してください";
            }
            // "123456" and "12345678" reach this check and fail it; "1234567" passes.
            if (!Regex.IsMatch(str, @"^[0-9]{7}\z"))
            {
                return "郵便番号は半角数字7桁で入力してください";
            }
            return string.Empty;
        }
    }
}
