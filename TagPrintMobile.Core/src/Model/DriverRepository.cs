/*
 * Repository for Driver rows in the shared app database, which fills the table with a fixed list
 * of supported drivers. The list is built once per instance and inserted when the table holds no
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.Plugins.Sqlite;

namespace TagPrintMobile.Core.Model
{
    public class DriverRepository : RepositoryBase<Driver>
    {
        private readonly List<Driver> supportedDrivers = new List<Driver>
        { 
            new Driver
            {
                Name = "TT130SMC",
                PrintWidth = 54,
                Dpi = 300,
                XOffset = 100,
                YOffset = 0,
                OEM = PrinterManufacturer.TSC,
                QualificationPort = 80,
            },
            new Driver
            {
                Name = "TT230SMC",
                PrintWidth = 104,
                Dpi = 300,
                XOffset = 0,
                YOffset = 0,
                OEM = PrinterManufacturer.TSC,
                QualificationPort = 80,
            },
            new Driver
            {
                Name = "TTM430",
                PrintWidth = 104,
                Dpi = 300,
                XOffset = 200,
                YOffset = 850,
                OEM = PrinterManufacturer.CAB,
                QualificationPort = 21
            }
        };

        public DriverRepository(ISQLiteConnectionFactory factory) 
            : base(factory, "TagPrintDatabase.db")
        {
            // The table is dropped and recreated on each construction, so stored driver rows are
            // replaced by the built-in list and any local edits to them are lost.
            Connection.DropTable<Driver>();
            Connection.CreateTable<Driver>();
            if (!GetAll().Any())
            {
                Connection.InsertAll(supportedDrivers, true);
            }
        }
    }
}
