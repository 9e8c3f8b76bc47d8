/*
 * Immutable title and content shown to the user; the title defaults to an empty string.
 */
namespace TagPrintMobile.Core.Interaction
{
    public class Notification
    {
        public Notification(string content, string title = "")
        {
            this.Title = title;
            this.Content = content;
        }

        public string Title { get; private set; }

        public string Content { get; private set; }
    }
}
