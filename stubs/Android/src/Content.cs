// Plain stand-in for Mono.Android's Android.Content, Android.OS, Android.Net and Android.Util
// types: contexts and intents handed to the device (Device.cs), assets read from the app's
// Assets folder, the package manager reading Properties/AndroidManifest.xml, and the phone's
// storage folders under the device folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
            public const int TabContent = 16908305;
            public const int TabHost = 16908306;
            public const int Tabs = 16908307;
        }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";

        public virtual AssetManager Assets
        {
            get { return new AssetManager(); }
        }

        public virtual Android.Content.Res.Resources Resources
        {
            get { return new Android.Content.Res.Resources(); }
        }

        public virtual PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        public virtual Context ApplicationContext
        {
            get { return Application.Context; }
        }

        public virtual object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
            {
                return new Android.Views.LayoutInflater(this);
            }
            throw new NotSupportedException(name);
        }

        /// <summary>
        /// The device starts the activity the intent names; an intent that no activity of the
        /// app answers is shown as what it asks for.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            Device.Current.StartActivity(this, intent);
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        public ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864,
        NewTask = 268435456
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        private readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        /// <summary>
        /// The activity class the intent names, if any.
        /// </summary>
        public Type Component { get; private set; }

        public string Type { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            object value;
            return extras.TryGetValue(name, out value) ? value as string : null;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            return this;
        }

        public override string ToString()
        {
            var parts = new List<string> { Action ?? (Component == null ? "" : Component.Name) };
            if (Type != null)
            {
                parts.Add("type " + Type);
            }
            if (Data != null)
            {
                parts.Add(Data.ToString());
            }
            parts.AddRange(extras.Select(e => e.Key.Split('.').Last() + " " +
                (e.Value is string[] ? string.Join(", ", (string[])e.Value) : Convert.ToString(e.Value))));
            return string.Join("; ", parts);
        }
    }

    public class ActivityNotFoundException : Exception
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
    }
}

namespace Android.Content.PM
{
    public enum PackageInfoFlags
    {
        MetaData = 128
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    /// <summary>
    /// Knows the one installed package: the app's own manifest.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            if ((string)manifest.Attribute("package") != packageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo
            {
                VersionName = (string)manifest.Attribute(android + "versionName"),
                VersionCode = (int)manifest.Attribute(android + "versionCode")
            };
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's Assets folder, copied beside the program.
    /// </summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }

    public class Resources : Java.Lang.Object
    {
        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            return new Android.Graphics.Drawables.Drawable(Device.ResourceName("Drawable", id));
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    /// <summary>
    /// External storage is the device folder's sdcard folder.
    /// </summary>
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(Device.ExternalStoragePath); }
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string uri;

        private Uri(string uri)
        {
            this.uri = uri;
        }

        public string Path
        {
            get { return uri.StartsWith("file://") ? uri.Substring("file://".Length) : null; }
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
        }

        public override string ToString()
        {
            return uri;
        }
    }
}

namespace Android.Util
{
    /// <summary>
    /// The attributes of one layout element.
    /// </summary>
    public interface IAttributeSet
    {
        /// <summary>
        /// A null namespace matches an attribute of that name in any namespace.
        /// </summary>
        string GetAttributeValue(string namespaceUri, string name);
    }
}
