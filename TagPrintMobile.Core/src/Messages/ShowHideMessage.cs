using Cirrious.MvvmCross.Plugins.Messenger;

namespace TagPrintMobile.Core.Messages
{
    /// <summary>
    /// Tells the banner screen to show or hide its setting groups.
    /// </summary>
    public class ShowHideMessage : MvxMessage
    {
        public ShowHideMessage(object sender) : base(sender)
        {
        }
    }
}
