using System.Globalization;
using System.Windows.Controls;
using TranslateMe;

namespace Elviria.Validators
{
    /// <summary>
    /// A risk multiplier (BM) must be a number from 1 to 50, written with '.' as the decimal point
    /// as it goes to the server unchanged; the given culture is not used for that reason.
    /// </summary>
    public class RiskMultiplier : ValidationRule
    {
        public const double Minimum = 1;
        public const double Maximum = 50;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (double.TryParse(value?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double multiplier)
                && multiplier >= Minimum && multiplier <= Maximum)
                return ValidationResult.ValidResult;

            return new ValidationResult(false, TM.Tr("RIS2", "Risk multiplier must be a number from 1 to 50."));
        }
    }
}
