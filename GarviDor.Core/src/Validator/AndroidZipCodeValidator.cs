/*
 * Requires a postal code of exactly seven ASCII digits. Unlike the nullable variant, blank input
 * is rejected with its own prompt.
 */
using System.Text.RegularExpressions;

namespace GarviDor.Core.Validator
{
    public class AndroidZipCodeValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (string.IsNullOrWhiteSpace(str))
            {
                return "郵便番号を入力してください";
            }
            // [0-9] excludes full-width digits, so a full-width entry or "123-4567" fails here,
            // while "123456" passes here and fails the length check.
            if (!Regex.IsMatch(str, @"^[0-9]+\z"))
            {
                return "郵便番号は半角数字で入力してください";
            }
            // The pattern is anchored, so only a string of exactly seven digits passes.
            if (!Regex.IsMatch(str, @"^[0-9]{7}\z"))
            {
                return "郵便番号は半角数字7桁で入力してください";
            }
            return string.Empty;
        }
    }
}
