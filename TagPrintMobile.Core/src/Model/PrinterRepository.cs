/*
 * Repository for Printer rows in the same database file the driver repository uses.
 */
using Cirrious.MvvmCross.Plugins.Sqlite;

namespace TagPrintMobile.Core.Model
{
    public class PrinterRepository : RepositoryBase<Printer>
    {
        public PrinterRepository(ISQLiteConnectionFactory factory) 
            : base(factory, "TagPrintDatabase.db")
        {
        }
    }
}
