using Cirrious.MvvmCross.Plugins.Messenger;

namespace TagPrintMobile.Core.Messages
{
    /// <summary>
    /// Sent when a print job starts.
    /// </summary>
    public class PrintJobStarted : MvxMessage
    {
        public PrintJobStarted(object sender) : base(sender)
        {
        }
    }
}
