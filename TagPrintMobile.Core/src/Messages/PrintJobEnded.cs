using Cirrious.MvvmCross.Plugins.Messenger;

namespace TagPrintMobile.Core.Messages
{
    /// <summary>
    /// Sent when a print job ends, whether it printed or not.
    /// </summary>
    public class PrintJobEnded : MvxMessage
    {
        public PrintJobEnded(object sender) : base(sender)
        {
        }
    }
}
