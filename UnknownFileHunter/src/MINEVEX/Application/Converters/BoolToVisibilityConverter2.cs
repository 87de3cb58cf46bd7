/*
 * Value converters, usable directly as markup extensions, that map a boolean to a Visibility, an
 * opacity or its negation. A null input counts as false. In the first three converters, a
 * ConverterParameter whose text is exactly "!" swaps the two outputs.
 */
using MINEVEX.Application.MarkupExtensions;
using System;
using System.Globalization;
using System.Windows;

namespace MINEVEX.Application.Converters
{
    /// <summary>
    /// Maps true to Visible and false to Collapsed. With "!" the mapping is reversed, so false
    /// gives Visible.
    /// </summary>
    public class BoolToVisibilityConverter2 : ConverterMarkupExtension<BoolToVisibilityConverter2>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)(value ?? false))
                return (parameter == null || parameter.ToString() != "!") ? Visibility.Visible : Visibility.Collapsed;
            else
                return (parameter == null || parameter.ToString() != "!") ? Visibility.Collapsed : Visibility.Visible;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible converts back to true: Hidden and Collapsed both give false. The "!"
            // parameter is not read here.
            if (value != null)
                return (Visibility)value == Visibility.Visible;
            return false;
        }
    }

    /// <summary>
    /// Returns the opacity as a double. For example, true with no parameter gives 1.0, and true
    /// with "!" gives 0.0.
    /// </summary>
    public class BoolToOpacityConverter2 : ConverterMarkupExtension<BoolToOpacityConverter2>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)(value ?? false))
                return (parameter == null || parameter.ToString() != "!") ? 1.00 : 0.00;
            else
                return (parameter == null || parameter.ToString() != "!") ? 0.00 : 1.00;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Works like the opacity converter but dims to 0.40 instead of hiding. For example, false
    /// without a parameter yields 0.40, and false with "!" yields 1.0.
    /// </summary>
    public class BoolToSemiOpacityConverter : ConverterMarkupExtension<BoolToSemiOpacityConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)(value ?? false))
                return (parameter == null || parameter.ToString() != "!") ? 1.00 : 0.40;
            else
                return (parameter == null || parameter.ToString() != "!") ? 0.40 : 1.00;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Negates in both directions and ignores the parameter. A null value is read as false first,
    /// so it becomes true.
    /// </summary>
    public class BoolInvertConverter : ConverterMarkupExtension<BoolInvertConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)(value ?? false))
                return false;
            return true;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)(value ?? false))
                return false;
            return true;
        }
    }
}
