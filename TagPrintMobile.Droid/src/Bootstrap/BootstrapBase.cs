/*
 * Registers MvvmCross plugins, one empty class per plugin. Each class derives from
 * MvxPluginBootstrapAction with that plugin's PluginLoader as type argument, and the base class
 * does all the loading, so the bodies stay empty.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;

namespace TagPrintMobile.Droid.Bootstrap
{
    /// <summary>
    /// MvvmCross setup finds bootstrap action classes in the application assembly and runs them at
    /// startup. Deleting one of these classes stops its plugin from loading.
    /// </summary>
    public class ColorPluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Color.PluginLoader>
    {
    }

    public class DownloadCachePluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }

    public class FilePluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.File.PluginLoader>
    {
    }

    public class JsonLocalisationPluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.JsonLocalisation.PluginLoader>
    {
    }

    public class JsonPluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Json.PluginLoader>
    {
    }

    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }

    public class ResourceLoaderPluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.ResourceLoader.PluginLoader>
    {
    }

    public class SqlitePluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Sqlite.PluginLoader>
    {
    }

    public class VisibilityPluginBootstrap : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Visibility.PluginLoader>
    {
    }
}
