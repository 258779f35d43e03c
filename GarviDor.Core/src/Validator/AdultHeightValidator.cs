/*
 * Checks an optional height entry: blank passes, and anything else must be a number with at most
 * one decimal place from 1 to 200 inclusive.
 */
using System.Text.RegularExpressions;

namespace GarviDor.Core.Validator
{
    public class AdultHeightValidator : IValidator
    {
        private readonly int Max = 200;// 身長の最大値
        private readonly int Min = 1;// 身長の最小値
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (!string.IsNullOrWhiteSpace(str))
            {
                // This check lets only digits, dots and a leading minus through; "1.2.3" passes
                // here but fails the next pattern.
                if (!Regex.IsMatch(str, @"^(-)?[0-9.]+$"))
                {
                    return "身長は数値のみ入力可能です";
                }
                if (!Regex.IsMatch(str, @"^(-)?\d+(\.\d{1,1})?$"))
                {
                    return "身長は小数点第1位まで入力可能です";
                }
                var height = double.Parse(str);
                // "-5" passes both patterns and is rejected here, while "170.5" passes every
                // check.
                if (height < Min || height > Max)
                {
                    return $"身長は{Min}〜{Max}の半角数字を入力してください";
                }
            }
            return string.Empty;
        }
    }
}
