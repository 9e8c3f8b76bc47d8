namespace TagPrintMobile.Droid
{
    #region

    using System;
    using System.Globalization;

    using Android.Views;

    using Cirrious.CrossCore.Converters;

    #endregion

    public class IntegerToViewStatesValueConverter : MvxValueConverter<int, ViewStates>
    {
        protected override ViewStates Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            // Zero and negative counts both hide the view, and Gone also frees its layout space.
            return value <= 0 ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
