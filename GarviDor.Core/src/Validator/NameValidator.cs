/*
 * Requires a non-blank name of at most 15 characters. Length counts UTF-16 units, including
 * spaces, so " a " counts as 3.
 */
namespace GarviDor.Core.Validator
{
    public class NameValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (string.IsNullOrWhiteSpace(str))
            {
                return "名前(ニックネーム)を入力してください";
            }
            if (str.Length > 15)
            {
                return "名前(ニックネーム)は1文字以上15文字以内で入力してください";
            }
            return string.Empty;
        }
    }
}
