namespace TagPrintMobile.Droid
{
    #region

    using System;
    using System.Globalization;

    using Cirrious.CrossCore.Converters;

    #endregion

    /// <summary>
    /// Custom value converter to swap bare carriage return line breaks (\r) to Windows style (\r\n)
    /// </summary>
    /// <remarks>
    /// Mono doesn't deal very well with just the \r
    /// </remarks>
    public class UnixToWindowsValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every "\r" gets a following "\n", so text that already holds "\r\n" ends up with
            // "\r\n\n". A null value throws.
            return value.Replace("\r", "\r\n");
        }
    }
}
