/*
 * Applies the same date rules as the iOS variant, but only isNeedCheck decides whether blank input
 * is an error.
 */
using System;
using GarviDor.Core.Utils;
using TimeZone = GarviDor.Core.Utils.TimeZone;

namespace GarviDor.Core.Validator
{
    public class BirthdayValidator : IValidator
    {
        public string Validate(object obj,bool isNeedCheck=true)
        {
            var str = obj as string;
            if (isNeedCheck && string.IsNullOrWhiteSpace(str))
            {
                return "生年月日を入力してください";
            }
            DateTime date;
            // With isNeedCheck false, null or empty input passes every check, but a
            // whitespace-only string is not empty and fails here as an unparsable date.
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
