using System.Globalization;
using System.Windows.Controls;
using TranslateMe;

namespace Elviria.Validators
{
    /// <summary>
    /// A lot factor (LF) must be a number greater than 0, written with '.' as the decimal point as
    /// it goes to the server unchanged; the given culture is not used for that reason.
    /// </summary>
    public class LotFactor : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (double.TryParse(value?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double factor)
                && factor > 0 && !double.IsInfinity(factor))
                return ValidationResult.ValidResult;

            return new ValidationResult(false, TM.Tr("LOT2", "Lot factor must be a number greater than 0."));
        }
    }
}
