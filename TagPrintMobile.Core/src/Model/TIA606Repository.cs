using Cirrious.MvvmCross.Plugins.Sqlite;

namespace TagPrintMobile.Core.Model
{
    /// <summary>
    /// TIA-606 menu rows are read from the same database file as the tutorials.
    /// </summary>
    public class TIA606Repository : RepositoryBase<TIA606>
    {
        public TIA606Repository(ISQLiteConnectionFactory factory)
            : base(factory, "xpress.data.db")
        {
        }
    }
}
