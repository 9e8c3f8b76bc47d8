/*
 * Fixed names: the namespace BaseViewModel uses for localized text lookup, the strings resource
 * folder, and two JSON settings file names.
 */
namespace TagPrintMobile.Core
{
    public static class Constants
    {
        public const string GeneralNamespace = "TagPrintMobile";

        public const string RootFolderForResources = "TagPrintMobileResources/Strings";

        public const string BannerSettingsFileName = "BannerSettings.json";

        public const string SolarSettingsFileName = "SolarSettings.json";
    }
}
