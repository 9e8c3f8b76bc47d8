// Plain stand-in for the Java interop types of Mono.Android: Java.Lang.Object, Class,
// ICharSequence, Java.IO.File and Android.Runtime.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// On a phone the runtime calls this when the Java peer is collected; the device calls it
        /// once an activity is destroyed.
        /// </summary>
        protected internal virtual void JavaFinalize()
        {
        }
    }

    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }
    }

    public interface ICharSequence
    {
        char CharAt(int index);

        int Length();

        string ToString();
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
        TransferGlobalRef
    }

    /// <summary>
    /// Calls the app's generated Resource.UpdateIdValues once, which hands the app's resource ids
    /// to the libraries it uses.
    /// </summary>
    public static class ResourceIdManager
    {
        private static bool updated;

        public static void UpdateIdValues()
        {
            if (updated || Android.App.Device.Current == null)
            {
                return;
            }
            updated = true;
            Android.App.Device.ResourceClass(null).GetMethod("UpdateIdValues").Invoke(null, null);
        }
    }
}
