using Cirrious.MvvmCross.Plugins.Messenger;

namespace TagPrintMobile.Core.Messages
{
    /// <summary>
    /// Asks the banner screen to load its settings from a file under the Personal folder.
    /// </summary>
    public class LoadSettingsFileMessage : MvxMessage
    {
        public LoadSettingsFileMessage(object sender, string filename) : base(sender)
        {
            Filename = filename;
        }

        public string Filename
        {
            get;
            private set;
        }
    }
}
