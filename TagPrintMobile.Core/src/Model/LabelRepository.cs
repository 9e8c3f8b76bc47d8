using Cirrious.MvvmCross.Plugins.Sqlite;

namespace TagPrintMobile.Core.Model
{
    /// <summary>
    /// The label materials, read from the bundled labels database.
    /// </summary>
    public class LabelRepository : RepositoryBase<Label.Label>
    {
        public LabelRepository(ISQLiteConnectionFactory factory)
            : base(factory, "labels.db")
        {
        }
    }
}
