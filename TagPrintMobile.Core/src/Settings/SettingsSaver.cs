/*
 * Saves a string dictionary as JSON through the Mvx file store on a background task and loads it
 * back. Saves are coalesced: the settings field holds the pending dictionary, and only the call
 * that finds nothing pending starts a write. Later calls made before that write runs just replace
 * what will be written. The lock guards both the pending field and the write itself.
 */
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Exceptions;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Plugins.File;

namespace TagPrintMobile.Core.Settings
{
    public class SettingsSaver
    {
        private readonly string fileName;
        /// <summary>
        /// Null when no save is pending.
        /// </summary>
        private IDictionary<string, string> settings;
        private readonly object lockObject = new object();

        public SettingsSaver(string fileName)
        {
            this.fileName = fileName;
        }

        public void SaveSettings(IDictionary<string, string> settings)
        {
            lock (lockObject)
            {
                // If a write is already queued, it will pick up this dictionary, so no second task
                // is started.
                bool wasEmpty = (this.settings == null);
                this.settings = settings;
                if (wasEmpty)
                {
                    MvxAsyncDispatcher.BeginAsync(DoSave);
                }
            }
        }

        public IDictionary<string, string> LoadSettings()
        {
            var result = new Dictionary<string, string>();

            var store = Mvx.Resolve<IMvxFileStore>();
            string jsonText;

            // A missing or unreadable file yields an empty dictionary rather than an error.
            if (!store.TryReadTextFile(fileName, out jsonText))
            {
                return result;
            }

            var jsonConverter = Mvx.Resolve<IMvxJsonConverter>();
            return jsonConverter.DeserializeObject<Dictionary<string, string>>(jsonText);
        }

        private void DoSave()
        {
            try
            {
                IDictionary<string, string> currentSettings;
                // Taking the settings and writing them under the lock keeps to one write at a
                // time; a SaveSettings meanwhile waits, then queues the next write.
                lock (lockObject)
                {
                    currentSettings = settings;
                    settings = null;
                    if (currentSettings == null)
                        return;

                    var jsonConverter = Mvx.Resolve<IMvxJsonConverter>();
                    var jsonrep = jsonConverter.SerializeObject(currentSettings);

                    var store = Mvx.Resolve<IMvxFileStore>();
                    store.WriteFile(fileName, jsonrep);
                }
            }
            catch (Exception exception)
            {
                // Failures are only traced; the pending dictionary has already been cleared, so
                // nothing retries.
                Trace.Error("Failed to save settings: {0}", exception.ToLongString());
            }
        }
    }
}
