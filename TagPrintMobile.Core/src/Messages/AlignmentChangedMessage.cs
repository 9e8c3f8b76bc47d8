using Cirrious.MvvmCross.Plugins.Messenger;

namespace TagPrintMobile.Core.Messages
{
    /// <summary>
    /// Carries a new text alignment for the banner.
    /// </summary>
    public class AlignmentChangedMessage : MvxMessage
    {
        public AlignmentChangedMessage(object sender, Alignment alignment) : base(sender)
        {
            Alignment = alignment;
        }

        public Alignment Alignment
        {
            get;
            private set;
        }
    }
}
