/*
 * Combines several bound values into one Visibility for a WPF multi-binding: it ANDs every value,
 * then shows the element when that result equals a bool parameter, or simply when it is true if
 * there is no bool parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Elviria.Converters
{
    public class MultiAndBooleanToVisibility : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value.Length > 0)
                {
                    bool result = true;

                    for (int i = 0; i < value.Length; i++)
                    {
                        // Any value that is not a bool, such as DependencyProperty.UnsetValue
                        // before a binding resolves, collapses the element at once.
                        if (value[i] is bool)
                            result &= ((bool)value[i]);
                        else
                            return Visibility.Collapsed;
                    }

                    // Example: values true and false give false, so parameter false yields Visible
                    // and parameter true yields Collapsed.
                    if (parameter is bool)
                    {
                        if (result == (bool)parameter)
                        {
                            return Visibility.Visible;
                        }
                    }
                    else
                    if (result)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            catch (Exception)
            {
            }

            // An empty array lands here, and so does a null array, because the
            // NullReferenceException is caught.
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("ConvertBack has not been implemented for MultiBooleanToVisibility");
        }
    }
}
