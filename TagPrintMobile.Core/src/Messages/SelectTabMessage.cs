using Cirrious.MvvmCross.Plugins.Messenger;

namespace TagPrintMobile.Core.Messages
{
    /// <summary>
    /// Asks the home screen to switch to the tab that matches the sender.
    /// </summary>
    public class SelectTabMessage : MvxMessage
    {
        public SelectTabMessage(object sender) : base(sender)
        {
        }
    }
}
