/*
 * Checks a postal code whose requirement depends on a settings flag: blank input is rejected when
 * optional entry is not allowed and passes otherwise. Non-blank input must be exactly seven ASCII
 * digits.
 */
using System.Text.RegularExpressions;
using GarviDor.Core.Utils;

namespace GarviDor.Core.Validator
{
    public class ZipCodeValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            // The flag is read on every call, so a change to the setting takes effect without
            // rebuilding the validator.
            if (!SettingsManager.Settings.ProfileInputAddressiOSOptionalAllowed && string.IsNullOrWhiteSpace(str))
            {
                return "郵便番号を入力してください";
            }
            if (string.IsNullOrWhiteSpace(str))
            {
                return string.Empty;
            }
            // The patterns are anchored, so the whole input must match. "abc1234567x" fails both
            // checks.
            if (!Regex.IsMatch(str, @"^[0-9]+\z"))
            {
                return "郵便番号は半角数字で入力してください";
            }
            if (!Regex.IsMatch(str, @"^[0-9]{7}\z"))
            {
                return "郵便番号は半角数字7桁で入力してください";
            }
            return string.Empty;
        }
    }
}
