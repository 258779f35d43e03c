/*
 * Accepts an empty entry or one exactly equal to the code given at construction. Any other value
 * gets a message that names the stored area name.
 */
namespace GarviDor.Core.Validator
{
    public class LGCodeValidator : IValidator
    {
        private string _lgCode;
        private string _lgName;

        public LGCodeValidator(string lgCode, string lgName)
        {
            _lgCode = lgCode;
            _lgName = lgName;
        }

        public string Validate(object obj, bool isNeedCheck = true)
        {
            var str = obj as string;
            if (!string.IsNullOrEmpty(str) && str != _lgCode)
            {
                return $"{_lgName}内の郵便番号を入力してください";
            }
            return string.Empty;
        }
    }
}
