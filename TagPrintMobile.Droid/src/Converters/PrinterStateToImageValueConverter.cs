/*
 * Maps a PrinterState to the asset path of a red, green or gray status glyph for a bound image
 * view.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using TagPrintMobile.Core;

namespace TagPrintMobile.Droid.Converters
{
    public class PrinterStateToImageValueConverter
        : MvxValueConverter<PrinterState, String>
    {
		#region Protected Methods

		protected override string Convert(PrinterState value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case PrinterState.Offline:
                    return "Images/glyphicons_197_remove_red.png";
                case PrinterState.Online:
                    return "Images/glyphicons_198_ok_green.png";
                case PrinterState.Invalid:
                    return "Images/glyphicons_198_ok_gray.png";
                default:
                    // Any value other than the three handled, such as an integer cast to
                    // PrinterState, throws instead of returning a path.
                    throw new ArgumentOutOfRangeException("value");
            }
        }
		#endregion
	}
}
