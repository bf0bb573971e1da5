/*
 * Maps a bound value to a checked state by comparing it with the converter parameter, and maps a
 * checked state back to that parameter, so each checkable control stands for one value of a shared
 * property.
 */
using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace AttestatDocsGen.Converters
{
    public class EnumToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two nulls count as a match, and exactly one null never matches.
            if (value == null && parameter == null)
            {
                return true;
            }
            else if (value == null || parameter == null)
            {
                return false;
            }

            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool checkedValue)
            {
                if (checkedValue)
                {
                    return parameter;
                }
            }

            // An unchecked control returns DoNothing, so clearing one control never overwrites the
            // value another control has set.
            return BindingOperations.DoNothing;
        }
    }
}
