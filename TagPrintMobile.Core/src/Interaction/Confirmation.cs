/*
 * Notification that also carries a Confirmed answer, false until a handler of the request sets it.
 */
namespace TagPrintMobile.Core.Interaction
{
    public class Confirmation : Notification
    {
        public Confirmation(string content, string title = "") : base(content, title) 
        {
            Confirmed = false;
        }

        public bool Confirmed
        {
            get;
            set;
        }
    }
}
