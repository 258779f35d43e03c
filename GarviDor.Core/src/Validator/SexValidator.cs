/*
 * Accepts only the ints 0, 1 and 9; the unboxing cast throws for null or for any object that is
 * not an int.
 */
namespace GarviDor.Core.Validator
{
    public class SexValidator : IValidator
    {
        public string Validate(object obj, bool isNeedCheck = true)
        {
            if ((int) obj != 0 && (int) obj != 1 && (int) obj !=9)
            {
                return "性別を入力してください";
            }
            return string.Empty;
        }
    }
}
