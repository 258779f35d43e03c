using System;
using GarviDor.Core.Validator;
using Xunit;

namespace GarviDor.Tests
{
    // The checked input of the new account and the child forms: names, birthdays, due dates, zip codes and sex, as the views hand them over.
    public class ValidatorTests
    {
        [Theory]
        [InlineData("Name", null, "名前(ニックネーム)を入力してください")]
        [InlineData("Name", "   ", "名前(ニックネーム)を入力してください")]
        [InlineData("Name", "あいうえおかきくけこさしすせそ", "")]
        [InlineData("Name", "あいうえおかきくけこさしすせそた", "名前(ニックネーム)は1文字以上15文字以内で入力してください")]
        [InlineData("Zip", "", "郵便番号を入力してください")]
        [InlineData("Zip", "38700", "郵便番号は半角数字7桁で入力してください")]
        [InlineData("Zip", "abcdefg", "郵便番号は半角数字で入力してください")]
        [InlineData("Zip", "38700001", "郵便番号は半角数字7桁で入力してください")]
        [InlineData("Zip", "3870000", "")]
        public void TextInputIsChecked(string field, string input, string message)
        {
            IValidator validator = field == "Name" ? new NameValidator() : new AndroidZipCodeValidator();
            Assert.Equal(message, validator.Validate(input));
        }

        // Dates as the pickers write them ("yyyy年MM月dd日"), days from today: in Japan for the birthday, on the device for the due date.
        [Theory]
        [InlineData("Birthday", 0, "")]
        [InlineData("Birthday", 1, "生年月日は1日以上後は入力できません")]
        [InlineData("Birthday", -36525, "生年月日は100年以上前は入力できません")]
        [InlineData("Due", 0, "")]
        [InlineData("Due", -1, "出産予定日に過去日は入力できません")]
        [InlineData("Due", 364, "")]
        [InlineData("Due", 366, "出産予定日は1年以上後は入力できません")]
        public void DatesAreKeptInTheirRange(string field, int days, string message)
        {
            IValidator validator = field == "Birthday" ? new BirthdayValidator() : new GarviDor.BabyBirthdayValidator();
            var today = field == "Birthday" ? DateTime.UtcNow.AddHours(9).Date : DateTime.Today;
            Assert.Equal(message, validator.Validate(today.AddDays(days).ToString("yyyy年MM月dd日")));
        }

        [Theory]
        [InlineData(null, true, "生年月日を入力してください")]
        [InlineData(null, false, "")]
        public void AMissingBirthdayCountsOnlyWhenChecked(string input, bool isNeedCheck, string message)
        {
            Assert.Equal(message, new BirthdayValidator().Validate(input, isNeedCheck));
        }

        [Theory]
        [InlineData(0, "")]
        [InlineData(1, "")]
        [InlineData(9, "")]
        [InlineData(-1, "性別を入力してください")]   // Gender.UnSelected: the child form's start value
        [InlineData(7, "性別を入力してください")]    // the app's child form from the menu starts here
        public void SexMustBeChosen(int sex, string message)
        {
            Assert.Equal(message, new SexValidator().Validate(sex));
        }
    }
}
