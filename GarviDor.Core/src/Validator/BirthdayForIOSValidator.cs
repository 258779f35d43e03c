/*
 * Validates a birth date string that a settings flag can make optional. Blank input is an error or
 * not depending on that flag and isNeedCheck. Non-blank input must parse as a date, come before
 * tomorrow and fall after the day 100 years before today, where today comes from
 * TimeZone.UTCToJST(DateTime.UtcNow).
 */
using System;
using GarviDor.Core.Utils;
using TimeZone = GarviDor.Core.Utils.TimeZone;

namespace GarviDor.Core.Validator
{
    public class BirthdayForIOSValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            // && binds tighter than ||, so blank input is rejected when the flag forbids optional
            // entry, or when the flag allows it and isNeedCheck is true.
            if (!SettingsManager.Settings.ProfileInputBirthdayiOSOptionalAllowed || isNeedCheck && string.IsNullOrWhiteSpace(str))
            {
                if (string.IsNullOrWhiteSpace(str))
                {
                    return "生年月日を入力してください";
                }
            }
            DateTime date;
            if (!DateTime.TryParse(str, out date) && !string.IsNullOrEmpty(str))
            {
                return "生年月日は日付を入力してください";
            }
            if (date >= TimeZone.UTCToJST(DateTime.UtcNow).Date.AddDays(1) && !string.IsNullOrEmpty(str))
            {
                return "生年月日は1日以上後は入力できません";
            }
            if (date <= TimeZone.UTCToJST(DateTime.UtcNow).Date.AddYears(-100) && !string.IsNullOrEmpty(str))
            {
                return "生年月日は100年以上前は入力できません";
            }
            return string.Empty;
        }
    }
}
