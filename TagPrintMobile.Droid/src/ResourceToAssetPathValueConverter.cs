using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace TagPrintMobile.Droid
{
    /// <summary>
    /// Turns a resource path into an asset-relative path for binding.
    /// </summary>
    public class ResourceToAssetPathValueConverter : MvxValueConverter<string,string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Assumes the value has at least 4 characters; a shorter string throws, and null
            // throws as well.
            return value.Substring(4); // remove "res/" from the URL
        }
    }
}
