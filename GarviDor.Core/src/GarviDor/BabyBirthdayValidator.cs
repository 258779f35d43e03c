/*
 * Validates an expected-birth-date string. It returns the Japanese error message for the first
 * check that fails, or an empty string when the date is valid.
 */
using GarviDor.Core.Utils;
using GarviDor.Core.Validator;
using System;

namespace GarviDor
{
    public class BabyBirthdayValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var babyBirthday = obj as string;
            if (string.IsNullOrWhiteSpace(babyBirthday)) { return "出産予定日を入力してください"; }

            DateTime date;
            if (!DateTime.TryParse(babyBirthday, out date))
            {
                return "出産予定日は日付を入力してください";
            }

            if (date < DateTime.Now.Date)
            {
                return "出産予定日に過去日は入力できません";
            }

            // The upper bound uses today's date in JST, while the lower bound uses the device's
            // local date. A date exactly one year ahead is rejected; the day before it is
            // accepted.
            if (date >= GarviDor.Core.Utils.TimeZone.UTCToJST(DateTime.UtcNow).Date.AddYears(1))
            {
                return "出産予定日は1年以上後は入力できません";
            }

            return string.Empty;
        }
    }
}
