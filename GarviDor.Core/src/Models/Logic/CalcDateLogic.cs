/*
 * Computes a child's age as years, months and days from a birthday, and a pregnancy's week, month
 * and remaining days from a due date, both returned in the shared Age class. CalcAge borrows days
 * from the previous month and months from the previous year, the way an age is counted by hand.
 * Each Age fills only the fields of its own calculation, so the other fields keep their defaults.
 */
using System;

namespace GarviDor.Core.Models.Logic
{
    /// <summary>
    /// 子供・妊娠の日数・週数を計算するロジック
    /// </summary>
    public class CalcDateLogic
    {
        /// <summary>
        /// 指定日-誕生日で歳、月、日を取得する。
        /// </summary>
        /// <returns>子供の歳、月、日</returns>
        /// <param name="baseDate">指定日：通常、今日の年月日の日本時間</param>
        /// <param name="birthday">誕生日</param>
        public Age CalcAge(DateTime baseDate, DateTime birthday)
        {
            //総日数計算
            int totalDays = baseDate.Subtract(birthday).Days;

            // A birthday after the base date gives all zeros, and TotalDays is not set on this
            // path, so it stays 0 rather than taking the negative count computed above.
            if (baseDate < birthday)
            {
                // 誕生日が未来で入力されている
                return new Age()
                {
                    Years = 0,
                    Months = 0,
                    Days = 0
                };
            }
        
            // 日の計算
            int days = baseDate.Day - birthday.Day;

            // Borrows from the month before baseDate: base day 5 and birth day 20, with a base
            // month of March in a leap year, give -15 + 29 = 14 days, and baseDate moves back one
            // month before the month step.
            if (days < 0)
            {
                baseDate = baseDate.AddMonths(-1);

                // 差を考えて、うるう年を見ないと、ずれるため、足す
                days += DateTime.DaysInMonth(baseDate.Year, baseDate.Month);
            }

            // 月の計算
            int months = baseDate.Month - birthday.Month;

            // Borrows a year when the month difference is still negative: base month 2 and birth
            // month 11 give -9 + 12 = 3 months, and the year count drops by one.
            if (months < 0)
            {
                baseDate = baseDate.AddYears(-1);
                months += 12;
            }

            // 年の計算
            int years = baseDate.Year - birthday.Year;

            return new Age()
            {
                Years = Math.Max(0, years),
                Months = Math.Max(0, months),
                Days = Math.Max(0, days),
                TotalDays = totalDays
            };
        }

        /// <summary>
        /// 妊娠週数、月数、妊娠経過日数、残日数を計算する
        /// </summary>
        /// <returns>The pregnancy status.</returns>
        /// <param name="baseDate">Base date.</param>
        /// <param name="dueDate">Due date.</param>
        public Age CalcPregnancyStatus(DateTime baseDate, DateTime dueDate)
        {
            // 残り日数を求める
            TimeSpan timeSpan = dueDate - baseDate;
            // Weeks are 40 minus the remaining days rounded up to whole weeks: 70 days left gives
            // 40 - 10 = 30, 71 days gives 29, and 3 days past due gives 40. The month below is
            // weeks / 4 + 1, so 30 weeks is month 8.
            double tmpWeek = 40 - Math.Ceiling(timeSpan.Days / 7d);

            decimal w = System.Math.Min(MaxPregnancyStatus, Math.Max(0, (int)tmpWeek));
            decimal m = System.Math.Min(MaxPregnancyStatus, Math.Max(0, (int)tmpWeek / 4 + 1));

            // 切り上げのための計算外れた時は、この日数を使ってください。
            int leftDays = (Math.Max(0, timeSpan.Days));
            int getDaysAway = leftDays < 0 ? (dueDate - baseDate).Days : leftDays; 

            //週数
            return new Age(){ PregnancyWeeks = w, PregnancyMonths = m, LeftDays = leftDays, DaysAway = getDaysAway };
        }

        /// <summary>
        /// 妊娠中の週数の最大
        /// </summary>
        private readonly decimal MaxPregnancyStatus = new decimal(99);
    }

    /// <summary>
    /// 年齢情報
    /// </summary>
    public class Age
    {
        /// <summary>
        /// 年
        /// </summary>
        public int Years { get; set; }
        /// <summary>
        /// 月
        /// </summary>
        public int Months { get; set; }
        /// <summary>
        /// 日
        /// </summary>
        public int Days { get; set; }
        /// <summary>
        /// 総日数
        /// </summary>
        public int TotalDays { get; set; }
        /// <summary>
        /// 妊娠週数
        /// </summary>
        public decimal PregnancyWeeks { get; set; }
        /// <summary>
        /// 妊娠月数
        /// </summary>
        public decimal PregnancyMonths { get; set; }
        /// <summary>
        /// 妊娠中の予定日までの残日数
        /// </summary>
        public int LeftDays { get; set; }
        /// <summary>
        /// 妊娠中の予定日までの経過日数
        /// </summary>
        public int DaysAway { get; set; }
    }
}
