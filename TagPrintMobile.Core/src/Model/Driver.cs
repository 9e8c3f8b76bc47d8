/*
 * Persisted description of a printer driver: print width, resolution, offsets, manufacturer and a
 * qualification port, stored through the SQLite plugin. Each property except Id raises a
 * property-change notification in its setter, so bound views update. PrinterProvider finds a
 * driver by Name, matching Printer.DriverName, and picks the print driver class from OEM.
 * DriverRepository seeds rows of this type.
 */
using Cirrious.MvvmCross.Plugins.Sqlite;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Model
{
    public class Driver : MvxNotifyPropertyChanged, IUniqueIdentifier
    {
        private string name;
        private double printWidth;
        private double dpi;
        private double xOffset;
        private double yOffset;
        private PrinterManufacturer oem;
        private int qualificationPort;

        public Driver()
        {
        }

        /// <summary>
        /// The database assigns Id on insert; the seeded drivers are built without one.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Lookups match drivers by this name with Single, so it has to be unique among stored
        /// drivers.
        /// </summary>
        [Indexed]
        public string Name 
        {
            get 
            {
                return name;
            }
            set 
            {
                name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public double PrintWidth 
        {
            get 
            {
                return printWidth;
            }
            set 
            {
                printWidth = value;
                RaisePropertyChanged(() => PrintWidth);
            }
        }

        public double Dpi 
        {
            get 
            {
                return dpi;
            }
            set 
            {
                dpi = value;
                RaisePropertyChanged(() => Dpi);
            }
        }

        public double XOffset 
        {
            get 
            {
                return xOffset;
            }
            set 
            {
                xOffset = value;
                RaisePropertyChanged(() => XOffset);
            }
        }

        public double YOffset 
        {
            get 
            {
                return yOffset;
            }
            set 
            {
                yOffset = value;
                RaisePropertyChanged(() => YOffset);
            }
        }

        public PrinterManufacturer OEM 
        {
            get 
            {
                return oem;
            }
            set 
            {
                oem = value;
                RaisePropertyChanged(() => OEM);
            }
        }

        public int QualificationPort 
        {
            get 
            {
                return qualificationPort;
            }
            set 
            {
                qualificationPort = value;
                RaisePropertyChanged(() => QualificationPort);
            }
        }
    }
}
