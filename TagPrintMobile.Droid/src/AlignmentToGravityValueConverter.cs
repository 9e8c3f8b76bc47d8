namespace TagPrintMobile.Droid
{
    #region

    using System;
    using System.Globalization;

    using Android.Views;

    using Cirrious.CrossCore.Converters;

    using TagPrintMobile.Core;

    #endregion

    /// <summary>
    ///     The text alignment to gravity value converter.
    /// </summary>
    public class AlignmentToGravityValueConverter : MvxValueConverter<Alignment, GravityFlags>
    {
        /// <summary>
        /// Maps only the horizontal gravity bits, so vertical placement stays at the view's
        /// default.
        /// </summary>
        protected override GravityFlags Convert(Alignment value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case Alignment.Left:
                    return GravityFlags.Left;
                case Alignment.Center:
                    return GravityFlags.CenterHorizontal;
                case Alignment.Right:
                    return GravityFlags.Right;
                default:
                    // An Alignment value with no case here throws instead of falling back to a
                    // default gravity, so each new member needs its own case.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
