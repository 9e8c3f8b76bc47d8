/*
 * Builds a ready printer from its stored name. It resolves the repositories, render engine and
 * connection provider from the Mvx container, loads the printer and its driver settings, and gets
 * a connection for the printer. It then picks the print driver class by manufacturer and wraps the
 * settings and driver in a TagPrintPrinter.
 */
using System;
using System.Linq;
using Cirrious.CrossCore;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;

namespace TagPrintMobile.Core.Printing
{
    public static class PrinterProvider
    {
        public static IPrinter GetPrinterFor(string printerName)
        {
            IRepository<Printer> printerRepository = Mvx.Resolve<IRepository<Printer>>();
            IRepository<Driver> driverRepository = Mvx.Resolve<IRepository<Driver>>();
            IRenderEngine renderEngine = Mvx.Resolve<IRenderEngine>();
            IConnectionProvider connectionProvider = Mvx.Resolve<IConnectionProvider>();
            // Single throws InvalidOperationException unless exactly one stored printer has this
            // name; the driver lookup below does the same by driver name.
            Printer printerSettings = printerRepository.GetAll().Single(x => x.Name == printerName);
            Driver driverSettings = driverRepository.GetAll().Single(x => x.Name == printerSettings.DriverName);
            IConnection connection = connectionProvider.GetConnection(printerSettings);
            IPrintDriver driver;
            switch (driverSettings.OEM) 
            {
                case PrinterManufacturer.CAB:
                    driver = new CabPrintDriver(driverSettings, renderEngine, connection);
                    break;
                case PrinterManufacturer.TSC:
                    driver = new TscPrintDriver(driverSettings, renderEngine, connection);
                    break;
                case PrinterManufacturer.File:
                    driver = new FilePrintDriver(driverSettings, renderEngine, connection);
                    break;
                // Any other manufacturer value throws, reporting the printer's driver name.
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unknown printer driver name {0}", printerSettings.DriverName));
            }
            return new TagPrintPrinter(printerSettings, driver);
        }
    }
}
