namespace TagPrintMobile.Droid
{
    #region

    using System;
    using System.Globalization;

    using Android.Views;

    using Cirrious.CrossCore.Converters;

    #endregion

    /// <summary>
    /// False maps to Gone rather than Invisible, so a hidden view also gives up its layout space.
    /// </summary>
    public class BooleanToViewStatesValueConverter : MvxValueConverter<Boolean, ViewStates>
    {
        protected override ViewStates Convert(Boolean value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
