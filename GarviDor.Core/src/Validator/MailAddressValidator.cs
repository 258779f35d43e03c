/*
 * Optional e-mail check: null or empty input passes, and any other string must match the address
 * pattern, ignoring case.
 */
using System.Text.RegularExpressions;

namespace GarviDor.Core.Validator
{
    public class MailAddressValidator : IValidator
    {
        const string emailRegex = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";

        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            // Only null and empty skip the pattern; a whitespace-only string goes on to the
            // pattern and fails it.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            if (!Regex.IsMatch(str, emailRegex, RegexOptions.IgnoreCase))
            {
                return "Eメールアドレスは正しく入力してください";
            }
            return string.Empty;
        }
    }
}
