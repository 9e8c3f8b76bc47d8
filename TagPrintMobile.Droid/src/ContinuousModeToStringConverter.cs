using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using TagPrintMobile.Core.Printing;

namespace TagPrintMobile.Droid
{
    /// <summary>
    /// Maps continuous modes to display names and back for binding.
    /// </summary>
    public class ContinuousModeToStringConverter : MvxValueConverter<ContinuousMode, string>
    {
        protected override string Convert(ContinuousMode value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case ContinuousMode.DieCut:
                    return "Die-Cut";
                case ContinuousMode.Continuous:
                    return "Continuous";
                case ContinuousMode.RapidNet:
                    return "RapidNet";
                case ContinuousMode.RapidNetModularPanel:
                    return "RapidNet Modular Panel Label";
                case ContinuousMode.RapidNetCassette:
                    return "RapidNet Cassette Label";
                case ContinuousMode.UniversalPatchPanel:
                    return "Universal Patch Panel";
                case ContinuousMode.AngledPatchPanel:
                    return "Angled Patch Panel";
                case ContinuousMode.UserEntered:
                    return "User Entered Distance";
                default:
                    // Any enum value not listed throws, so a new ContinuousMode needs a case added
                    // here.
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// The text must match the display names exactly, including case; a null value throws.
        /// </summary>
        protected override ContinuousMode ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.Equals("Die-Cut"))
            {
                return ContinuousMode.DieCut;
            }
            if (value.Equals("Continuous"))
            {
                return ContinuousMode.Continuous;
            }
            if (value.Equals("RapidNet"))
            {
                return ContinuousMode.RapidNet;
            }
            if (value.Equals("RapidNet Modular Panel Label"))
            {
                return ContinuousMode.RapidNetModularPanel;
            }
            if (value.Equals("RapidNet Cassette Label"))
            {
                return ContinuousMode.RapidNetCassette;
            }
            if (value.Equals("Universal Patch Panel"))
            {
                return ContinuousMode.UniversalPatchPanel;
            }
            if (value.Equals("Angled Patch Panel"))
            {
                return ContinuousMode.AngledPatchPanel;
            }
            // Any text that is not recognised falls back to UserEntered instead of throwing.
            return ContinuousMode.UserEntered;
        }
    }
}
