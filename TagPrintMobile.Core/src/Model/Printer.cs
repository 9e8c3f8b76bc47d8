/*
 * Persisted printer configuration with bindable properties: network endpoint, chosen driver name,
 * print offsets, heat, speed and cutter flag are stored, while the [Ignore] members exist only at
 * run time. Reachable and Qualified are set from outside and combine into State; their setters
 * also raise State so bound views refresh. Heat and Speed are fractions shown as percentages by
 * their description properties, and TagPrintPrinter reads the offsets, heat, speed and cutter flag
 * from here.
 */
using Cirrious.MvvmCross.Plugins.Sqlite;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Model
{
    public class Printer : MvxNotifyPropertyChanged, IConnectable, IUniqueIdentifier
    {
        private bool reachable;
        private string name;
        private string hostName;
        private ushort port;
        private string driverName;
        private float horizontalOffset;
        private float verticalOffset;
        private float heat;
        private float speed;
        private bool cutterEnabled;
        private bool qualified;

        public Printer()
        {
        }

        /// <summary>
        /// Assigned by SQLite when a new row is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id 
        {
            get;
            set;
        }

        /// <summary>
        /// PrinterProvider finds a printer by Name with Single, so names must be unique among
        /// stored printers.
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
        
        public string HostName 
        { 
            get 
            {
                return hostName;
            }
            set 
            {
                hostName = value;
                RaisePropertyChanged(() => HostName);
            }
        }
        
        public ushort Port
        {
            get 
            {
                return port;
            }
            set 
            {
                port = value;
                RaisePropertyChanged(() => Port);
            }
        }

        /// <summary>
        /// Must equal the Name of a stored Driver; PrinterProvider resolves the driver through it.
        /// </summary>
        public string DriverName 
        {
            get 
            {
                return driverName;
            }
            set 
            {
                driverName = value;
                RaisePropertyChanged(() => DriverName);
            }
        }

        /// <summary>
        /// TagPrintPrinter multiplies this by UomHelper.OneInch to produce its XOffset;
        /// VerticalOffset is scaled the same way.
        /// </summary>
        public float HorizontalOffset
        {
            get 
            {
                return horizontalOffset;
            }
            set 
            {
                horizontalOffset = value;
                RaisePropertyChanged(() => HorizontalOffset);
            }
        }

        public float VerticalOffset
        {
            get 
            {
                return verticalOffset;
            }
            set 
            {
                verticalOffset = value;
                RaisePropertyChanged(() => VerticalOffset);
            }
        }

        public float Heat
        {
            get {
                return heat;
            }
            // Zero or negative input is clamped to 0.01, so heat never drops below 1%; for example
            // setting -0.5 stores 0.01 and HeatDescription shows "1%". The description is raised
            // as well because it derives from Heat.
            set 
            {
                if (value <= 0.0f)
                {
                    heat = 0.01f;
                }
                else
                {
                    heat = value;
                }
                RaisePropertyChanged(() => Heat);
                RaisePropertyChanged(() => HeatDescription);
            }
        }

        public float Speed
        {
            get {
                return speed;
            }
            // Same clamp as Heat: values at or below zero become 0.01, and SpeedDescription is
            // refreshed along with Speed.
            set
            {
                if (value <= 0.0f)
                {
                    speed = 0.01f;
                }
                else
                {
                    speed = value;
                }
                RaisePropertyChanged(() => Speed);
                RaisePropertyChanged(() => SpeedDescription);
            }
        }

        public bool CutterEnabled
        {
            get 
            {
                return cutterEnabled;
            }
            set 
            {
                cutterEnabled = value;
                RaisePropertyChanged(() => CutterEnabled);
            }
        }

        /// <summary>
        /// Heat times 100, rounded to a whole number, for example 0.5 becomes "50%"; not stored in
        /// the database.
        /// </summary>
        [Ignore]
        public string HeatDescription
        {
            get {
                return string.Format("{0:0}%", Heat * 100.0f);
            }
        }

        [Ignore]
        public string SpeedDescription
        {
            get 
            {
                return string.Format("{0:0}%", Speed * 100.0f);
            }
        }

        [Ignore]
        public bool Reachable 
        {
            get 
            {  
                return reachable;
            }
            set 
            {
                reachable = value;
                RaisePropertyChanged(() => Reachable);
                RaisePropertyChanged(() => State);
            }
        }

        [Ignore]
        public bool Qualified
        {
            get 
            {
                return qualified;
            }
            set 
            {
                qualified = value;
                RaisePropertyChanged(() => Qualified);
                RaisePropertyChanged(() => State);
            }
        }

        [Ignore]
        public PrinterState State 
        {
            // Reachability is checked first, so a printer that is both unreachable and unqualified
            // reports Offline, not Invalid.
            get 
            {
                if (!Reachable)
                {
                    return PrinterState.Offline;
                }
                if (!Qualified)
                {
                    return PrinterState.Invalid;
                }
                return PrinterState.Online;
            }
        }
    }
}
