// Stand-in for the MvvmCross 3 plugins the app bootstraps: Messenger, Sqlite (handed on to
// sqlite-net), File (rooted at the Personal folder), Json (Newtonsoft), JsonLocalisation,
// ResourceLoader (its platform side is registered by the Android setup), and the Color,
// DownloadCache and Visibility loaders, which load nothing the app uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.ResourceLoader;
using Newtonsoft.Json;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    /// <summary>
    /// Keeps the delivery action alive: the messenger holds it weakly, as MvvmCross does.
    /// </summary>
    public sealed class MvxSubscriptionToken
    {
        public MvxSubscriptionToken(Guid id, Delegate action)
        {
            Id = id;
            Action = action;
        }

        public Guid Id { get; private set; }

        internal Delegate Action { get; private set; }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : MvxMainThreadDispatchingObject, IMvxMessenger
    {
        private class Subscription
        {
            public Guid Id;
            public WeakReference<Delegate> Action;
            public bool OnMainThread;
        }

        private readonly Dictionary<Type, List<Subscription>> subscriptions = new Dictionary<Type, List<Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(deliveryAction, false);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(deliveryAction, true);
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, bool onMainThread)
        {
            var token = new MvxSubscriptionToken(Guid.NewGuid(), deliveryAction);
            lock (subscriptions)
            {
                List<Subscription> list;
                if (!subscriptions.TryGetValue(typeof(TMessage), out list))
                {
                    subscriptions[typeof(TMessage)] = list = new List<Subscription>();
                }
                list.Add(new Subscription { Id = token.Id, Action = new WeakReference<Delegate>(deliveryAction), OnMainThread = onMainThread });
            }
            return token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (subscriptions)
            {
                List<Subscription> list;
                if (token != null && subscriptions.TryGetValue(typeof(TMessage), out list))
                {
                    list.RemoveAll(s => s.Id == token.Id);
                }
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Subscription> list;
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(typeof(TMessage), out list))
                {
                    return;
                }
                Delegate ignored;
                list.RemoveAll(s => !s.Action.TryGetTarget(out ignored));
                list = list.ToList();
            }
            foreach (var subscription in list)
            {
                Delegate action;
                if (!subscription.Action.TryGetTarget(out action))
                {
                    continue;
                }
                var deliver = (Action<TMessage>)action;
                if (subscription.OnMainThread)
                {
                    InvokeOnMainThread(() => deliver(message));
                }
                else
                {
                    deliver(message);
                }
            }
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IndexedAttribute : SQLite.IndexedAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }

    public interface ISQLiteConnection : IDisposable
    {
        void CreateTable<T>();
        void DropTable<T>();
        IEnumerable<T> Table<T>() where T : new();
        int Insert(object obj);
        int InsertAll(IEnumerable objects, bool runInTransaction = true);
        int Update(object obj);
        int Delete(object objectToDelete);
    }

    public interface ISQLiteConnectionFactory
    {
        ISQLiteConnection Create(string address);
    }

    /// <summary>
    /// sqlite-net does the work; every entity has an Id key, which the flags make the
    /// auto-incremented primary key.
    /// </summary>
    public class MvxSQLiteConnection : ISQLiteConnection
    {
        private const SQLite.CreateFlags KeyFlags = SQLite.CreateFlags.ImplicitPK | SQLite.CreateFlags.AutoIncPK;
        private readonly SQLite.SQLiteConnection connection;

        public MvxSQLiteConnection(string path)
        {
            connection = new SQLite.SQLiteConnection(path);
        }

        public void CreateTable<T>()
        {
            connection.CreateTable(typeof(T), KeyFlags);
        }

        public void DropTable<T>()
        {
            connection.DropTable(connection.GetMapping(typeof(T), KeyFlags));
        }

        public IEnumerable<T> Table<T>() where T : new()
        {
            connection.GetMapping(typeof(T), KeyFlags);
            return connection.Table<T>();
        }

        public int Insert(object obj)
        {
            return connection.Insert(obj);
        }

        public int InsertAll(IEnumerable objects, bool runInTransaction = true)
        {
            return connection.InsertAll(objects, runInTransaction);
        }

        public int Update(object obj)
        {
            return connection.Update(obj);
        }

        public int Delete(object objectToDelete)
        {
            return connection.Delete(objectToDelete);
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }

    /// <summary>
    /// Opens the named database file in the Personal folder, where the setup copies it.
    /// </summary>
    public class MvxSQLiteConnectionFactory : ISQLiteConnectionFactory
    {
        public ISQLiteConnection Create(string address)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return new MvxSQLiteConnection(Path.Combine(folder, address));
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<ISQLiteConnectionFactory>(new MvxSQLiteConnectionFactory());
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.File
{
    public interface IMvxFileStore
    {
        bool TryReadTextFile(string path, out string contents);
        void WriteFile(string path, string contents);
    }

    /// <summary>
    /// Paths are relative to the Personal folder.
    /// </summary>
    public class MvxFileStore : IMvxFileStore
    {
        private static string FullPath(string path)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), path);
        }

        public bool TryReadTextFile(string path, out string contents)
        {
            var fullPath = FullPath(path);
            contents = System.IO.File.Exists(fullPath) ? System.IO.File.ReadAllText(fullPath) : null;
            return contents != null;
        }

        public void WriteFile(string path, string contents)
        {
            var fullPath = FullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            System.IO.File.WriteAllText(fullPath, contents);
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore());
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.Json
{
    public class MvxJsonConverter : IMvxJsonConverter
    {
        public string SerializeObject(object toSerialise)
        {
            return JsonConvert.SerializeObject(toSerialise);
        }

        public T DeserializeObject<T>(string inputText)
        {
            return JsonConvert.DeserializeObject<T>(inputText);
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.ResourceLoader
{
    public interface IMvxResourceLoader
    {
        string GetTextResource(string resourcePath);
    }

    /// <summary>
    /// The platform's setup registers the loader that reads the app's own resources.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.JsonLocalisation
{
    public interface IMvxTextProviderBuilder
    {
        IMvxTextProvider TextProvider { get; }
    }

    /// <summary>
    /// Texts of one JSON file a type key: each file is a flat object of names and texts.
    /// </summary>
    public class MvxJsonDictionaryTextProvider : IMvxTextProvider
    {
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        public void LoadJson(string namespaceKey, string typeKey, string json)
        {
            foreach (var entry in JsonConvert.DeserializeObject<Dictionary<string, string>>(json))
            {
                entries[namespaceKey + "." + typeKey + "." + entry.Key] = entry.Value;
            }
        }

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            string text;
            if (!entries.TryGetValue(namespaceKey + "." + typeKey + "." + name, out text))
            {
                throw new KeyNotFoundException("No text for " + namespaceKey + "." + typeKey + "." + name);
            }
            return text;
        }
    }

    /// <summary>
    /// Loads rootFolder/file.json through the resource loader for each entry of ResourceFiles.
    /// </summary>
    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        private readonly string generalNamespaceKey;
        private readonly string rootFolder;
        private readonly MvxJsonDictionaryTextProvider textProvider = new MvxJsonDictionaryTextProvider();

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolder)
        {
            this.generalNamespaceKey = generalNamespaceKey;
            this.rootFolder = rootFolder;
            LoadResources(string.Empty);
        }

        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public IMvxTextProvider TextProvider
        {
            get { return textProvider; }
        }

        public void LoadResources(string whichLocalisationFolder)
        {
            var loader = Mvx.Resolve<IMvxResourceLoader>();
            foreach (var file in ResourceFiles)
            {
                var path = string.IsNullOrEmpty(whichLocalisationFolder)
                    ? string.Format("{0}/{1}.json", rootFolder, file.Value)
                    : string.Format("{0}/{1}/{2}.json", rootFolder, whichLocalisationFolder, file.Value);
                textProvider.LoadJson(generalNamespaceKey, file.Key, loader.GetTextResource(path));
            }
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.Color
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.DownloadCache
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}
