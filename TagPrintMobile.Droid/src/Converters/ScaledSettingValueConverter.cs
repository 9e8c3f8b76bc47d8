namespace TagPrintMobile.Droid.Converters
{
    using System;
    using System.Globalization;

    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Shows a float setting as a whole-number percentage: 0.25 becomes 25, and 25 comes back as
    /// 0.25.
    /// </summary>
    public class ScaledSettingValueConverter : MvxValueConverter<Single, Int32>
    {
        protected override Int32 Convert(Single value, Type targetType, Object parameter, CultureInfo culture)
        {
            // ToInt32 rounds to the nearest even integer, so 0.125 gives 12, not 13.
            return System.Convert.ToInt32(value * 100d);
        }

        protected override Single ConvertBack(Int32 value, Type targetType, Object parameter, CultureInfo culture)
        {
            return System.Convert.ToSingle(value / 100.0);
        }
    }
}
