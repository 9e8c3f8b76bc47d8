/*
 * Stores Tutorial rows through the shared repository base, in a database file whose name is fixed
 * here.
 */
using Cirrious.MvvmCross.Plugins.Sqlite;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Model
{
    public class TutorialRepository : RepositoryBase<Tutorial>
    {
        public TutorialRepository(ISQLiteConnectionFactory factory)
            : base(factory, "xpress.data.db")
        {
        }
    }
}
