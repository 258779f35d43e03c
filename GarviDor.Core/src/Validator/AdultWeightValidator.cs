/*
 * Checks an optional weight entry: blank passes, and anything else must be a number with up to
 * three decimal places from 20 to 300 inclusive.
 */
using System.Text.RegularExpressions;

namespace GarviDor.Core.Validator
{
    public class AdultWeightValidator : IValidator
    {
        private readonly int Max = 300;// 体重の最大値
        private readonly int Min = 20;// 体重の最小値
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (!string.IsNullOrWhiteSpace(str))
            {
                if (!Regex.IsMatch(str, @"^(-)?[0-9.]+$"))
                {
                    return "体重は数値のみ入力可能です";
                }
                // "65.1234" fails here, while "65.125" goes on to the range check.
                if (!Regex.IsMatch(str, @"^(-)?\d+(\.\d{1,3})?$"))
                {
                    return "体重は小数点第3位まで入力可能です";
                }
                var weight = double.Parse(str);
                // Both bounds are inclusive: 20 and 300 pass, and 19.999 fails.
                if (weight < Min || weight > Max)
                {
                    return $"体重は{Min}kg～{Max}kgの範囲で入力してください";
                }
            }
            return string.Empty;
        }
    }
}
