/*
 * A tutorial stored as a SQLite row with a title and body text. The PrimaryKey and AutoIncrement
 * attributes make the database assign the Id when the row is inserted.
 */
using Cirrious.MvvmCross.Plugins.Sqlite;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Model
{
    public class Tutorial : IUniqueIdentifier
    {
        public Tutorial()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
