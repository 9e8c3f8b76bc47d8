/*
 * Messenger message telling subscribers that a repository item of type T changed, carrying the
 * sender and the item itself.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Messages
{
    public class RepositoryChanged<T> : MvxMessage where T : class, IUniqueIdentifier
    {
        public RepositoryChanged(object sender, T item) : base(sender) 
        {
            Item = item;
        }

        public T Item
        {
            get;
            private set;
        }
    }
}
