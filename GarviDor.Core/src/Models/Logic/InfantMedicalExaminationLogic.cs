/*
 * Turns a child's birthday string and a checkup category into that checkup's date string by adding
 * months or years to the parsed birthday. The 1-, 3-, 6- and 9-month checkups fall seven days
 * before the month mark, and the 12-month, 18-month, 2-year and 3-year checkups fall on it. An
 * unparsable birthday or an unknown category gives an empty string.
 */
using System;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using SQLite;

namespace GarviDor.Core.Models.Logic
{
    /// <summary>
    /// 乳幼児健診ロジック
    /// </summary>
    public class InfantMedicalExaminationLogic
    {
        private SQLiteConnection _connection;

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="connection">connection.</param>
        public InfantMedicalExaminationLogic(SQLiteConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// 乳幼児健診の日付を計算する
        /// </summary>
        /// <param name="birthday">子供の誕生日</param>
        /// <param name="category">対象月齢Category</param>
        /// <returns>乳幼児健診予定日</returns>
        public string CalculateExaminationDate(string birthday, int category)
        {
            var babyBirthday = DateUtil.DateFromYyyyMMddSlashString(birthday);

            if (babyBirthday == DateUtil.NullDate)
            {
                return "";
            }

            DateTime schedule;

            switch (category)
            {
                case (int)InfantMedicalExaminationEnum.OneMonth:
                    // AddMonths clamps to the last day of the target month, so a birthday on the
                    // 31st lands on the last day of a shorter following month before the seven
                    // days are taken off.
                    schedule = babyBirthday.AddMonths(1).AddDays(-7);
                    break;
                case (int)InfantMedicalExaminationEnum.ThreeMonths:
                    schedule = babyBirthday.AddMonths(3).AddDays(-7);
                    break;
                case (int)InfantMedicalExaminationEnum.SixMonths:
                    schedule = babyBirthday.AddMonths(6).AddDays(-7);
                    break;
                case (int)InfantMedicalExaminationEnum.NineMonths:
                    schedule = babyBirthday.AddMonths(9).AddDays(-7);
                    break;
                case (int)InfantMedicalExaminationEnum.TwelveMonths:
                    schedule = babyBirthday.AddMonths(12);
                    break;
                case (int)InfantMedicalExaminationEnum.OneYearAndAHalf:
                    schedule = babyBirthday.AddMonths(18);
                    break;
                case (int)InfantMedicalExaminationEnum.TwoYears:
                    schedule = babyBirthday.AddYears(2);
                    break;
                case (int)InfantMedicalExaminationEnum.ThreeYears:
                    schedule = babyBirthday.AddYears(3);
                    break;
                default:
                    return "";
            }

            // In a custom format the slash is the current culture's date separator, so the output
            // contains '/' only when that culture's separator is '/'.
            return schedule.ToString("yyyy/MM/dd");
        }
    }
}
