/*
 * Keeps a banner print screen's state as bindable properties, writes it to a settings file on
 * every change, and runs print jobs from it. Each setter ignores an unchanged value, raises change
 * notifications for itself and for values derived from it, then saves the full settings
 * dictionary. ParseSettings and LoadDefaults set the fields directly and raise one notification
 * for everything. A print starts at PrintCommand: DoPrint checks the input and asks for
 * confirmation, then PrintAsync resolves the printer and label stock, builds a sequencer, expands
 * sequence markup in the text and lays the labels out in page columns.
 */
namespace TagPrintMobile.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Cirrious.CrossCore.Core;
    using Cirrious.MvvmCross.Plugins.Messenger;
    using Cirrious.MvvmCross.ViewModels;

    using Interaction;
    using Interfaces;
    using Label;
    using Extensions;
    using Messages;
    using Model;
    using Printing;
    using Sequence;
    using Settings;

    /// <summary>
    /// Every setter saves through SaveSettings, so setting a property from code also rewrites the
    /// settings file. Assign the fields directly, as ParseSettings and LoadDefaults do, when a bulk
    /// change should not save once per value.
    /// </summary>
    public class BannerViewModel : BaseViewModel
    {
        #region Private Members and Constants
        /// <summary>
        /// Read on each PrinterList access and by the printer check in DoPrint.
        /// </summary>
        private readonly IRepository<Printer> printerRepository;
        /// <summary>
        /// Source for MaterialList and for the label template that PrintAsync builds for the chosen
        /// material.
        /// </summary>
        private readonly LabelRepository labelRepository;
        private readonly IMvxMessenger messenger;
        /// <summary>
        /// MvvmCross messenger subscriptions are held weakly by default and end when their token is
        /// collected, so these token fields keep the handlers alive as long as the view model
        /// lives.
        /// </summary>
        private readonly MvxSubscriptionToken repositoryChangedToken;

        private readonly MvxSubscriptionToken alignmentChangedToken;
        private readonly MvxSubscriptionToken loadSettingsToken;

        // banner high-level options - see PrintAsync() to print options member callbacks
        private bool isSequence;

        /// <summary>
        /// PrintAsync copies these sequence fields into SequenceParameters when a job starts, so a
        /// change made while a job runs only affects the next job.
        /// </summary>
        private string sequencePrefix;
        private string sequenceSuffix;
        private string sequenceValue;
        private int sequenceIncrement;
        private bool sequenceReverse;
        private int sequenceRepeat;
        private SequenceMode sequenceMode;
        /// <summary>
        /// Reverses only the order in which the computed values are printed. This is separate from
        /// sequenceReverse, which is passed to the sequencer.
        /// </summary>
        private bool sequenceReverseDisplay;

        // banner low-level options
        private string text;
        private Alignment alignment;
        private string printer;
        private string font;
        private IList<string> fontList;

        /// <summary>
        /// Decides which materials MaterialList offers. In PrintAsync it also decides the label
        /// width, height, margin, gaps, rotation and page size.
        /// </summary>
        private ContinuousMode bannerMode;
        /// <summary>
        /// BannerWidth and BannerGap go, with the mode, into the label template's width and margin
        /// calculations, and both are saved with the invariant culture.
        /// </summary>
        private float bannerWidth;
        private float bannerGap;

        /// <summary>
        /// Stored as a name only. PrintAsync looks the label up again by this name and the
        /// printer's family.
        /// </summary>
        private string material;
        private int fontSize;
        /// <summary>
        /// printCount is the number of labels in a set and printSets is how often that run repeats,
        /// so 3 and 2 print six labels.
        /// </summary>
        private int printCount;
        private int printSets;
        /// <summary>
        /// With cutEach set, a cut follows each label whose position in its set is a multiple of
        /// cutEvery, and cutAtEnd adds a cut after the very last label.
        /// </summary>
        private bool cutEach;
        private int cutEvery;
        private bool cutAtEnd;
        private bool isPrinting;
        private bool inversePrint;
        private bool useDebugBox;

        /// <summary>
        /// Matches only the bare marker, so format tags next to it stay in the text.
        /// </summary>
        private const string SimpleSequenceMarkupPattern = @"{\+1}";
        /// <summary>
        /// Matches the braces and any tags inside them, but not tags outside the braces.
        /// </summary>
        private const string InternalSequenceMarkupPattern = @"{(\*\*|__|//)*\+(\*\*|__|//)*1(\*\*|__|//)*}";
        /// <summary>
        /// Full markup: optional runs of the tags **, __ or // before the brace, inside it around
        /// the + and the 1, and after it. The five groups are, in order, the leading run, the run
        /// after the opening brace, the run between + and 1, the run between 1 and the closing
        /// brace, and the trailing run. BuildSequenceReplacePattern depends on that numbering.
        /// </summary>
        private const string SequenceMarkupPattern = @"(\*\*|__|//)*{(\*\*|__|//)*\+(\*\*|__|//)*1(\*\*|__|//)*}(\*\*|__|//)*";

        /// <summary>
        /// Holds one value per label of a set and is refilled for each job. PrintAsync may replace
        /// it with a reversed copy.
        /// </summary>
        private IList<string> sequenceList = new List<string>();

        // One saver, so that its writes of the settings file follow each other.
        private readonly SettingsSaver settingsSaver = new SettingsSaver(Constants.BannerSettingsFileName);
        #endregion

        /// <summary>
        /// Initialize runs before the messenger field is assigned, so the startup load path must
        /// not publish. LoadSavedSettings only raises property changes, and LoadSettingsFromFile,
        /// which does publish, is reached only later through a message.
        /// </summary>
        public BannerViewModel(IRepository<Printer> printerRepository, LabelRepository labelRepository, IMvxMessenger messenger)
        {
            this.printerRepository = printerRepository;
            this.labelRepository = labelRepository;

            Initialize();

            PrintCommand = new MvxCommand(DoPrint);
            // The lambda captures the constructor's messenger parameter, so it does not depend on
            // the field assigned on the next line.
            ShowDataMenu = new MvxCommand(() => messenger.Publish(new SelectTabMessage(this)));
            this.messenger = messenger;

            // subscribe to repository updates
            this.repositoryChangedToken = messenger.Subscribe<RepositoryChanged<Printer>>(OnPrinterRepositoryChanged);

            this.alignmentChangedToken = messenger.Subscribe<AlignmentChangedMessage>(OnAlignmentChanged);
            this.loadSettingsToken = messenger.Subscribe<LoadSettingsFileMessage>(OnLoadFileSettings);

            // Assigned to the field rather than through FontList, so this starting list is not
            // sorted.
            this.fontList = new List<string>() {"Sans", "Serif", "Monospace"};

            // DoPrint continues a job only inside the callback it passes to Raise on this request.
            ConfirmPrintRequest = new InteractionRequest<Confirmation>();
        }

        #region IInteractionViewModel Implementation
        public InteractionRequest<Confirmation> ConfirmPrintRequest { get; private set; }
        #endregion

        #region Properties
        /// <summary>
        /// Indicates if this banner is sequenced or static
        /// </summary>
        public bool IsSequence
        {
            get { return this.isSequence; }
            set
            {
                // The equality check skips the save and the notifications when a binding writes
                // back the value it already holds.
                if (this.isSequence == value)
                {
                    return;
                }

                this.isSequence = value;
                RaisePropertyChanged(() => IsSequence);

                SaveSettings();

                // banner settings affect visible settings, show or hide accordingly
                messenger.Publish(new ShowHideMessage(this));
            }
        }

        /// <summary>
        /// The non-sequenced portion of the sequence Prefix.
        /// If no sequence this is the entire banner.
        /// </summary>
        public string SequencePrefix
        {
            get { return this.sequencePrefix; }
            set
            {
                if (this.sequencePrefix == value)
                {
                    return;
                }

                this.sequencePrefix = value;
                RaisePropertyChanged(() => SequencePrefix);
                // SequencePreview is computed from prefix, value and suffix, so each of those
                // three setters raises it as well.
                RaisePropertyChanged(() => SequencePreview);

                SaveSettings();
            }
        }

        /// <summary>
        /// The non-sequenced portion of the sequence Suffix.
        /// Ignored if the banner is not a sequence
        /// </summary>
        public string SequenceSuffix
        {
            get { return this.sequenceSuffix; }
            set
            {
                if (this.sequenceSuffix == value)
                {
                    return;
                }

                this.sequenceSuffix = value;
                RaisePropertyChanged(() => SequenceSuffix);
                RaisePropertyChanged(() => SequencePreview);

                SaveSettings();
            }
        }

        /// <summary>
        /// The starting value of the sequence
        /// </summary>
        public string SequenceValue
        {
            get { return this.sequenceValue; }
            set
            {
                // The comparison is done in upper case, so typing "a" over a stored "A" changes
                // nothing. The stored value matches the upper-case letters shown in SequenceModes,
                // for example "1F" for Base16.
                if (this.sequenceValue == value.ToUpper())
                {
                    return;
                }

                this.sequenceValue = value.ToUpper();
                RaisePropertyChanged(() => SequenceValue);
                RaisePropertyChanged(() => SequencePreview);

                SaveSettings();
            }
        }
        
        /// <summary>
        /// The amount the sequence increments with each print
        /// </summary>
        public int SequenceIncrement
        {
            get { return this.sequenceIncrement; }
            set
            {
                if (this.sequenceIncrement == value)
                {
                    return;
                }

                // The increment is not part of SequencePreview, so only its own change is raised.
                this.sequenceIncrement = value;
                RaisePropertyChanged(() => SequenceIncrement);

                SaveSettings();
            }
        }

        /// <summary>
        /// Indicates if the sequence is reversed (i.e. decrements rather than increments)
        /// </summary>
        public bool SequenceReverse
        {
            get { return this.sequenceReverse; }
            set 
            {
                if (this.sequenceReverse == value)
                {
                    return;
                }

                this.sequenceReverse = value;
                RaisePropertyChanged(() => SequenceReverse);

                SaveSettings();
            }
        }

        /// <summary>
        /// Sets how many times each banner in a sequence is repeated
        /// </summary>
        public int SequenceRepeat
        {
            get { return this.sequenceRepeat; }
            set
            {
                if (this.sequenceRepeat == value)
                {
                    return;
                }

                // The value is stored before the clamp. Setting 0 over a stored 1 therefore passes
                // the equality check, ends as 1 and still raises a change, which pushes 1 back to
                // a bound field that shows 0.
                this.sequenceRepeat = value;

                // ignore negative or 0 setting
                if (this.sequenceRepeat <= 0)
                {
                    this.sequenceRepeat = 1;
                }

                RaisePropertyChanged(() => SequenceRepeat);

                SaveSettings();
            }
        }

        /// <summary>
        /// Contains the sequence modes that can be set
        /// </summary>
        public IList<string> SequenceModes
        {
            // A new list is built on each read. The chosen enum value itself is held by
            // SequenceMode.
            get { return new List<string>() {"Base8 (0-7)", "Base10 (0-9)", "Base16 (0-9, A-F)", "Base26 (A-Z)", "Base36 (0-9,A-Z)"}; }
        }

        public SequenceMode SequenceMode
        {
            get { return this.sequenceMode; }
            set 
            {
                if (this.sequenceMode == value)
                {
                    return;
                }

                this.sequenceMode = value;
                RaisePropertyChanged(() => SequenceMode);

                SaveSettings(); 
            }
        }

        /// <summary>
        /// Indicates is this sequence is live displayed in reverse order
        /// </summary>
        public bool SequenceReverseDisplay
        {
            get { return this.sequenceReverseDisplay; }
            set 
            {
                if (this.sequenceReverseDisplay == value)
                {
                    return;
                }

                this.sequenceReverseDisplay = value;
                RaisePropertyChanged(() => SequenceReverseDisplay);

                SaveSettings(); 
            }
        }

        /// <summary>
        /// Gets a quick preview of the current banner and sequence settings
        /// </summary>
        public string SequencePreview { get { return string.Format("{0}{1}{2}", SequencePrefix, SequenceValue, SequenceSuffix);} }

        /// <summary>
        /// Contains the printable text
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set
            {
                // Trailing whitespace is dropped before the comparison, so "Rack 1  " set over
                // "Rack 1" is no change. Leading whitespace is kept.
                string filteredValue = value.TrimEnd();

                // don't set anything of value was the same as the original
                if (filteredValue == this.text)
                {
                    return;
                }

                this.text = filteredValue;
                RaisePropertyChanged(() => Text);

                SaveSettings();
            }
        }

        /// <summary>
        /// Horizontal Alignment of printed text
        /// </summary>
        public Alignment Alignment
        {
            get { return this.alignment; }
            set
            {
                if (value == this.alignment)
                {
                    return;
                }

                this.alignment = value;
                RaisePropertyChanged(() => Alignment);

                SaveSettings();
            }
        }

        /// <summary>
        /// The Printer to use when printing
        /// </summary>
        public string Printer
        {
            get { return this.printer; }
            set
            {
                if (value == this.printer)
                {
                    return;
                }

                this.printer = value;
                RaisePropertyChanged(() => Printer);
                // MaterialList is filtered by the printer's driver family, so a new printer can
                // change the materials offered.
                RaisePropertyChanged(() => MaterialList);

                SaveSettings();
            }
        }

        /// <summary>
        /// The collection of printers available to select from
        /// </summary>
        public IList<string> PrinterList 
        { 
            // Built from the repository on each read. LoadDefaults takes the first name from it.
            get { return printerRepository.GetAll().Select(p => p.Name).ToList();} 
        }

        /// <summary>
        /// The Font Family Name to use when printing
        /// </summary>
        public string Font
        {
            get { return this.font; }
            set
            {
                if (value == this.font)
                {
                    return;
                }

                this.font = value;
                RaisePropertyChanged(() => Font);

                SaveSettings();
            }
        }
        
        /// <summary>
        /// The collection of Fonts available to select from
        /// </summary>
        public IList<string> FontList
        {
            get { return fontList; }
            // The list passed in is sorted in place, so the caller's list is reordered too.
            set { fontList = value; ((List<string>)fontList).Sort(); RaisePropertyChanged(() => FontList);}
        }

        /// <summary>
        /// The Banner Modes
        /// </summary>
        public IList<string> ContinuousModes
        {
            // A new list is built on each read. The chosen value is held by BannerMode.
            get { return new List<string>() {"Continuous", "Die-Cut", "RapidNet", "RapidNet Modular Panel Label", "RapidNet Cassette Label", "Universal Patch Panel", "Angled Patch Panel", "User Entered Distance"}; }
        }

        public ContinuousMode BannerMode
        {
            get { return this.bannerMode; }
            set
            {
                if (this.bannerMode == value)
                {
                    return;
                }

                this.bannerMode = value;
                RaisePropertyChanged(() => BannerMode);

                // MaterialList uses different filters for Continuous mode and the other modes, so
                // it is raised here as well.
                RaisePropertyChanged(() => MaterialList);

                SaveSettings();

                // Listeners use this to show or hide the settings that apply to the new mode.
                messenger.Publish(new ShowHideMessage(this));
            }
        }

        public float BannerWidth
        {
            get { return this.bannerWidth; }
            set
            {
                if (this.bannerWidth == value)
                {
                    return;
                }

                this.bannerWidth = value;
                RaisePropertyChanged(() => BannerWidth);

                SaveSettings();
            }
        }

        public float BannerGap
        {
            get { return this.bannerGap; }
            set
            {
                if (this.bannerGap == value)
                {
                    return;
                }

                this.bannerGap = value;
                RaisePropertyChanged(() => BannerGap);

                SaveSettings();
            }
        }

        /// <summary>
        /// The collection of Materials available to select from
        /// </summary>
        public IList<string> MaterialList
        {
            get
            {
                // With no printer selected the family is "All", so Continuous mode then lists only
                // labels marked "All".
                string family = DriverNameForPrinter(Printer);

                // Continuous mode lists labels of the printer's family or "All", ordered by family
                // and then name.
                if (BannerMode == ContinuousMode.Continuous)
                {
                    return labelRepository.GetAll()
                        .Where(l => l.Family == family || l.Family == "All")
                        .OrderBy(l => l.Family)
                        .ThenBy(l => l.Name)
                        .Select(l => l.Name)
                        .ToList();
                }
                
                // Every other mode lists all labels with continuous media, whatever their family.
                // Die-Cut mode, for example, still lists only continuous-media labels.
                return labelRepository.GetAll()
                    .Where(l => l.TTMedia == LabelMedia.Continuous)
                    .OrderBy(l => l.Family)
                    .ThenBy(l => l.Name)
                    .Select(l => l.Name)
                    .ToList();
            }
        }

        /// <summary>
        /// The Selected Material to use when printing
        /// </summary>
        public string Material
        {
            get { return this.material; }
            set
            {
                if (value == this.material)
                {
                    return;
                }

                this.material = value;
                RaisePropertyChanged(() => Material);

                SaveSettings();
            }
        }

        public IList<int> FontSizeList
        {
            get
            {
                // LoadDefaults uses the first entry, 8, as the default size.
                return new List<int>()
                           {
                               8,
                               9,
                               10,
                               11,
                               12,
                               14,
                               16,
                               18,
                               20,
                               22,
                               24,
                               26,
                               28,
                               36,
                               48,
                               72,
                               96,
                               300
                           };
            }
        }

        public int FontSize
        {
            get { return this.fontSize; }
            set
            {
                if (value == this.fontSize)
                {
                    return;
                }

                this.fontSize = value;
                RaisePropertyChanged(() => FontSize);

                SaveSettings();
            }
        }

        /// <summary>
        /// The total number of labels to print
        /// </summary>
        public int PrintCount
        {
            get { return this.printCount; }
            set
            {
                if (value == this.printCount)
                {
                    return;
                }

                this.printCount = value;
                RaisePropertyChanged(() => PrintCount);

                SaveSettings();
            }
        }

        public int PrintSets
        {
            get { return this.printSets; }
            set
            {
                if (value == this.printSets)
                {
                    return;
                }

                this.printSets = value;

                // Like SequenceRepeat, the value is stored before the clamp, so setting 0 over 1
                // still raises a change that shows 1 again.
                if (this.printSets <= 0)
                {
                    this.printSets = 1;
                }

                RaisePropertyChanged(() => PrintSets);

                SaveSettings();
            }
        }

        public bool CutEach
        {
            get { return this.cutEach; }
            set
            {
                if (value == this.cutEach)
                {
                    return;
                }

                this.cutEach = value;
                RaisePropertyChanged(() => CutEach);

                SaveSettings();

                // Listeners use this to show or hide the settings that depend on cutting each
                // label.
                messenger.Publish(new ShowHideMessage(this));
            }
        }

        /// <summary>
        /// No clamp here. DoPrint raises a value of 0 or less to 1 before printing, but only when
        /// CutEach is set.
        /// </summary>
        public int CutEvery
        {
            get { return this.cutEvery; }
            set
            {
                if (this.cutEvery == value)
                {
                    return;
                }

                this.cutEvery = value;
                RaisePropertyChanged(() => CutEvery);

                SaveSettings();
            }
        }

        public bool CutAtEnd
        {
            get { return this.cutAtEnd; }
            set
            {
                if (value == this.cutAtEnd)
                {
                    return;
                }

                this.cutAtEnd = value;
                RaisePropertyChanged(() => CutAtEnd);

                SaveSettings();
            }
        }

        public bool IsPrinting
        {
            get { return this.isPrinting; }
            set
            {
                // No equality check, so every assignment raises a change. The value is not saved,
                // so a job in progress is never restored from settings.
                this.isPrinting = value;
                RaisePropertyChanged(() => IsPrinting);
            }
        }

        public bool InversePrint
        {
            get { return this.inversePrint; }
            set
            {
                if (this.inversePrint == value)
                {
                    return;
                }

                this.inversePrint = value;
                RaisePropertyChanged(() => InversePrint);

                SaveSettings();
            }
        }

        public bool UseDebugBox
        {
            get { return this.useDebugBox; }
            set
            {
                if (this.useDebugBox == value)
                {
                    return;
                }

                this.useDebugBox = value;
                RaisePropertyChanged(() => UseDebugBox);

                SaveSettings();
            }
        }
        #endregion

        #region Message Handlers
        /// <summary>
        /// Loads a settings file chosen elsewhere and sent through the messenger.
        /// </summary>
        private void OnLoadFileSettings(LoadSettingsFileMessage msg)
        {
            LoadSettingsFromFile(msg.Filename);
        }
        #endregion

        #region Command Properties
        public IMvxCommand PrintCommand { get; private set; }
        public IMvxCommand ShowDataMenu { get; private set; }
        #endregion

        #region Implementation
        /// <summary>
        /// Also called when the printer repository changes, so it reloads the saved settings then
        /// too.
        /// </summary>
        private void Initialize()
        {
            LoadSavedSettings();
        }

        private void SaveSettings()
        {
            // Keys match those read by ParseSettings. Enums are stored by name and booleans as
            // "True" or "False", which bool.Parse accepts. The floats use the invariant culture,
            // so 0.375 is written as "0.375" under any culture.
            Dictionary<string, string> settings = new Dictionary<string, string>
                                                  {
                                                      { "Text", Text },
                                                      { "Alignment", Alignment.ToString() },
                                                      { "Printer", Printer },
                                                      { "Font", Font },
                                                      { "FontSize", FontSize.ToString() },
                                                      { "PrintCount", PrintCount.ToString() },
                                                      { "PrintSets", PrintSets.ToString() },
                                                      { "Material", Material },
                                                      { "CutEach", CutEach.ToString() },
                                                      { "CutEvery", CutEvery.ToString() },
                                                      { "CutAtEnd", CutAtEnd.ToString() },
                                                      { "InversePrint", InversePrint.ToString() },
                                                      { "Mode", BannerMode.ToString() },
                                                      { "BannerWidth", BannerWidth.ToString(CultureInfo.InvariantCulture) },
                                                      { "BannerGap", BannerGap.ToString(CultureInfo.InvariantCulture) },
                                                      { "IsSequence", IsSequence.ToString() },
                                                      { "SequencePrefix", SequencePrefix },
                                                      { "SequenceSuffix", SequenceSuffix },
                                                      { "SequenceValue", SequenceValue },
                                                      { "SequenceIncrement", SequenceIncrement.ToString() },
                                                      { "SequenceReverse", SequenceReverse.ToString() },
                                                      { "SequenceRepeat", sequenceRepeat.ToString() },
                                                      { "SequenceMode", SequenceMode.ToString() },
                                                      { "SequenceReverseDisplay", SequenceReverseDisplay.ToString()},
                                                      { "UseDebugBox", UseDebugBox.ToString() }
                                                  };

            // The whole dictionary is written on every call, so the file always holds a full set
            // of keys.
            this.settingsSaver.SaveSettings(settings);
        }

        /// <summary>
        /// Load any previously saved settings
        /// </summary>
        private void LoadSavedSettings()
        {
            SettingsSaver s = new SettingsSaver(Constants.BannerSettingsFileName);
            IDictionary<string, string> settings = s.LoadSettings();

            // With no saved file or an empty one the defaults apply, and nothing is written until
            // a setter runs.
            if (settings == null || settings.Count == 0)
            {
                Trace.Info("No settings found, loading defaults");
                LoadDefaults();       
            }
            else
            {
                ParseSettings(settings);
            }
        }

        /// <summary>
        /// Load settings from the specified file
        /// </summary>
        /// <param name="filename"></param>
        private void LoadSettingsFromFile(string filename)
        {
            SettingsSaver s = new SettingsSaver(filename);
            IDictionary<string, string> settings = s.LoadSettings();

            // A missing or empty file is ignored and the current values stay.
            if (settings == null || settings.Count == 0)
            {
                return;
            }

            // The loaded values are not written to the banner settings file here. They are saved
            // when the next setter runs, because every setter saves everything.
            ParseSettings(settings);
            // Lets listeners refresh which settings are visible for the loaded mode and cut
            // options.
            messenger.Publish(new ShowHideMessage(this));
        }

        /// <summary>
        /// Parse the settings and set any unset values to the saved values
        /// </summary>
        /// <param name="s"></param>
        private void ParseSettings(IDictionary<string,string> s)
        {
            // Fields are set directly, so no setter saves or publishes. A key missing from the
            // file keeps the current field value, which on first load is still the type's default,
            // for example 0 for sequenceIncrement.
            string value;

            // Unlike the Text setter, this does not trim trailing whitespace.
            text = s.TryGetValue("Text", out value) ? value : text;
            alignment = s.TryGetValue("Alignment", out value) ? (Alignment)Enum.Parse(typeof(Alignment), value, true) : alignment;
            // An empty saved printer name does not clear the current selection.
            printer = s.TryGetValue("Printer", out value) && !string.IsNullOrEmpty(value) ? value : printer;
            // Unlike the other keys, a missing Font falls back to "Arial" rather than keeping the
            // current font.
            font = s.TryGetValue("Font", out value) ? value : "Arial";
            material = s.TryGetValue("Material", out value) ? value : material;
            // The numbers are parsed with the current culture. Text that is not a number throws
            // out of this method, after the fields above have already been assigned.
            fontSize = s.TryGetValue("FontSize", out value) ? int.Parse(value) : fontSize;
            printCount = s.TryGetValue("PrintCount", out value) ? int.Parse(value) : printCount;
            printSets = s.TryGetValue("PrintSets", out value) ? int.Parse(value) : printSets;
            cutEach = s.TryGetValue("CutEach", out value) ? bool.Parse(value) : cutEach;
            cutEvery = s.TryGetValue("CutEvery", out value) ? int.Parse(value) : cutEvery;
            cutAtEnd = s.TryGetValue("CutAtEnd", out value) ? bool.Parse(value) : cutAtEnd;
            inversePrint = s.TryGetValue("InversePrint", out value) ? bool.Parse(value) : inversePrint;
            // Enum names are matched ignoring case.
            bannerMode = s.TryGetValue("Mode", out value) ? (ContinuousMode) Enum.Parse(typeof (ContinuousMode), value, true) : bannerMode;
            // The floats are read with the invariant culture, to match how SaveSettings writes
            // them.
            bannerWidth = s.TryGetValue("BannerWidth", out value) ? float.Parse(value, CultureInfo.InvariantCulture) : bannerWidth;
            bannerGap = s.TryGetValue("BannerGap", out value) ? float.Parse(value, CultureInfo.InvariantCulture) : bannerGap;
            isSequence = s.TryGetValue("IsSequence", out value) ? bool.Parse(value) : isSequence;
            sequenceReverse = s.TryGetValue("SequenceReverse", out value) ? bool.Parse(value) : sequenceReverse;
            sequencePrefix = s.TryGetValue("SequencePrefix", out value) ? value : sequencePrefix;
            sequenceSuffix = s.TryGetValue("SequenceSuffix", out value) ? value : sequenceSuffix;
            sequenceValue = s.TryGetValue("SequenceValue", out value) ? value : sequenceValue;
            sequenceIncrement = s.TryGetValue("SequenceIncrement", out value) ? int.Parse(value) : SequenceIncrement;
            // sequenceRepeat and printSets are read without the clamp their setters apply, so a
            // stored 0 stays 0.
            sequenceRepeat = s.TryGetValue("SequenceRepeat", out value) ? int.Parse(value) : sequenceRepeat;
            sequenceMode = s.TryGetValue("SequenceMode", out value) ? (SequenceMode) Enum.Parse(typeof(SequenceMode), value, true) : sequenceMode;
            sequenceReverseDisplay = s.TryGetValue("SequenceReverseDisplay", out value) ? bool.Parse(value) : sequenceReverseDisplay;
            // A missing key resets the option to false, and the && skips the parse in that case.
            useDebugBox = s.TryGetValue("UseDebugBox", out value) && bool.Parse(value);

            // tell everyone our values may have changed
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Set values to the Application defaults
        /// </summary>
        private void LoadDefaults()
        {
            // Like ParseSettings, this bypasses the setters, so the defaults are not saved until a
            // property is next set.
            text = string.Empty;   
            alignment = Alignment.Center;
            // Null when the repository holds no printers.
            printer = PrinterList.FirstOrDefault();
            font = "Arial";
            // Reads MaterialList, which uses the printer assigned just above, so this line must
            // stay after it. The result is null when no material matches.
            material = MaterialList.FirstOrDefault();
            // The first entry of FontSizeList, 8.
            fontSize = FontSizeList.FirstOrDefault();
            printCount = 1;
            printSets = 1;
            cutEach = false;
            cutEvery = 1;
            cutAtEnd = false;
            inversePrint = false;
            bannerMode = ContinuousMode.Continuous;
            bannerWidth = 0.375f;
            bannerGap = 0;
            isSequence = false;
            sequenceIncrement = 1;
            sequenceRepeat = 1;
            sequencePrefix = string.Empty;
            sequenceReverse = false;
            sequenceSuffix = string.Empty;
            sequenceValue = "1";
            sequenceMode = SequenceMode.Base10;
            sequenceReverseDisplay = false;
            useDebugBox = false;

            // tell everyone our values may have changed
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Runs on PrintCommand. It validates the input on the calling thread and hands the job to
        /// PrintAsync only after the user confirms.
        /// </summary>
        private void DoPrint()
        {

            // SequenceValue defaults to "1", so it counts only for a sequence banner.
            if (String.IsNullOrEmpty(Text) && (!isSequence || String.IsNullOrEmpty(SequenceValue)))
            {
                Reporter.ReportError("Nothing to print.");
                return;
            }

            // set print count to 1 if user entered a bogus number
            if (printCount <= 0) 
            {
                // Set through the setter, so the corrected count is shown and saved.
                PrintCount = 1;
            }

            // set cut every to 1 if user entered a bogus number for cutting each
            if (cutEach && cutEvery <= 0)
            {
                // Needed only when cutting each label, because PrintAsync computes i % CutEvery
                // only when CutEach is set, and a zero there would divide by zero.
                CutEvery = 1;
            }

            // find material information based on the printer string selected
            Printer printerModel = printerRepository.GetAll().FirstOrDefault(n => n.Name == Printer);

            // The model is used only for this check. PrintAsync resolves the printer again by name
            // through PrinterProvider.
            if (printerModel == null)
            {
                Reporter.ReportError("Unable to retrieve printer settings from the database.");
                return;
            }

            // request confirmation of loaded label stock from user
            ConfirmPrintRequest.Raise(
                new Confirmation(string.Format("Is the {0} label stock loaded in the printer?", this.Material), "Confirm"),
                confirm =>
                {
                    // Declining returns before IsPrinting is set or PrintJobStarted is published,
                    // so no PrintJobEnded is owed.
                    if (confirm.Confirmed == false)
                    {
                        return;
                    }

                    // set printing footer to visible
                    IsPrinting = true;
                    // PrintAsync then runs asynchronously through MvxAsyncDispatcher.BeginAsync
                    // while IsPrinting shows the footer.
                    messenger.Publish(new PrintJobStarted(this));

                    // start the printing
                    MvxAsyncDispatcher.BeginAsync(PrintAsync);

                });
        }

        /// <summary>
        /// if we don't have a printer, we can't know what the drivername is, so return All
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        private static string DriverNameForPrinter(string printer)
        {
            if (string.IsNullOrEmpty(printer))
            {
                return "All";
            }
            // Otherwise the provider's printer for this name supplies the driver name, which
            // serves as the label family.
            return PrinterProvider.GetPrinterFor(printer).DriverName;
        }

        /// <summary>
        /// Each check that fails here reports an error, clears IsPrinting and publishes
        /// PrintJobEnded before returning. The normal path ends the same way, so the footer set by
        /// DoPrint is hidden again.
        /// </summary>
        private void PrintAsync()
        {
            // The sequence settings are copied once here, so edits made during the job apply to
            // the next one.
            SequenceParameters seqParams = new SequenceParameters()
                                 {
                                     Increment = sequenceIncrement,
                                     IsReverseOrder = sequenceReverse,
                                     Prefix = sequencePrefix,
                                     Suffix = sequenceSuffix,
                                     Start = sequenceValue,
                                     Repeat = sequenceRepeat
                                 };

            // Resolved again by name from the printer field, separately from the model that
            // DoPrint checked.
            IPrinter printer = PrinterProvider.GetPrinterFor(this.printer);

            // make sure we can print to the printer
            if (!printer.Qualify())
            {
                Reporter.ReportError("Printer is offline or not a qualified DrariLio printer.");
                this.IsPrinting = false;
                messenger.Publish(new PrintJobEnded(this));
                return;
            }

            // retrieve the font to use for this printer
            LabelTemplate label;

            try
            {
                string family = DriverNameForPrinter(Printer);
                // First throws when no label matches both the name and the family (or "All"). Any
                // exception here is reported as an undefined material.
                Label model = labelRepository.First(l => l.Name == Material && (l.Family == family || l.Family == "All"));
                label = LabelTemplate.FromLabel(model);
            }
            catch (Exception)
            {
                Reporter.ReportError("The material selected is not defined in the labels database for this printer type.");
                this.IsPrinting = false;
                messenger.Publish(new PrintJobEnded(this));
                return;
            }

            // ensure the selected material exists in available materials for the connected printer
            if (!MaterialList.Contains(Material))
            {
                Reporter.ReportError("The material selected is not available for the mode.  Please select a valid material and try again.");
                this.IsPrinting = false;
                messenger.Publish(new PrintJobEnded(this));
                return;
            }

            // make sure our banner width isn't wider than the printer's print head
            double maxwidth = label.SheetData.PaperWidth;
            // Compares the label stock's paper width with the print head, not BannerWidth.
            if (maxwidth > printer.PrintHeadWidth)
            {
                Reporter.ReportError("The material chosen is wider than the available print head. Please verify the selected printer and material width.");
                this.IsPrinting = false;
                messenger.Publish(new PrintJobEnded(this));
                return;
            }

            // create the correct sequence
            SequenceBase sequencer;

            try
            {
                // A non-sequence banner uses NoneSequence, so sequencer is assigned on every path
                // that reaches printing.
                if (!isSequence)
                {
                    sequencer = new NoneSequence(seqParams);
                }
                else
                {
                    // Any exception raised while a sequencer is built, including the one from the
                    // default case, is reported with the bad-start-value message.
                    switch (SequenceMode)
                    {
                        case SequenceMode.Base8:
                            sequencer = new Base8Sequence(seqParams);
                            break;
                        case SequenceMode.Base10:
                            sequencer = new Base10Sequence(seqParams);
                            break;
                        case SequenceMode.Base16:
                            sequencer = new Base16Sequence(seqParams);
                            break;
                        case SequenceMode.Base26:
                            sequencer = new Base26Sequence(seqParams);
                            break;
                        case SequenceMode.Base36:
                            sequencer = new Base36Sequence(seqParams);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                }
            }
            catch (Exception ex)
            {
                Trace.Error("Exception during printing: {0}", ex);
                Reporter.ReportError("Bad format of sequence start value. Does not match a valid value for the Type chosen.");
                this.IsPrinting = false;
                messenger.Publish(new PrintJobEnded(this));

                return;
            }

            // set once the job has begun, so that a failure midway still ends it
            bool jobBegun = false;
            try
            {
                // calculate effective print width + margins based on mode
                double labelWidth = label.WidthForMode(BannerMode, BannerWidth, BannerGap);
                double labelHeight = label.HeightForMaterial(BannerMode);
                double margin = label.MarginForMode(BannerMode, BannerGap);
                double gap = label.GapForMode(BannerMode);
                double gapOffset = label.GapOffsetForMode(BannerMode);

                // Checked once per job. Without markup every label prints Text unchanged and no
                // sequence values are computed.
                bool textContainsSequence = TextContainsSequenceMarkup(Text);
                // Every mode except Die-Cut prints rotated.
                bool rotate = BannerMode != ContinuousMode.DieCut;
                // Only Continuous mode passes a page size: the paper metrics divided by 1000, so
                // 2000 by 500 becomes 2.0 by 0.5. Other modes pass an empty size.
                Size pageSize = BannerMode == ContinuousMode.Continuous
                                    ? new Size(label.SheetData.GetPaperSizeMetrics().Width/1000.0,
                                               label.SheetData.GetPaperSizeMetrics().Height/1000.0)
                                    : Size.CreateEmpty();
                LabelSheet sheet = label.SheetData;
                // x is the column on the current page. It carries over from one set to the next,
                // so a new set can start partway through a page.
                int x = 0;
                // read once, so that a count changed while printing cannot outrun the sequence list
                int count = PrintCount;

                // start print job
                printer.BeginPrinting();
                jobBegun = true;

                // compute sequence list
                if (textContainsSequence)
                {
                    // The sequencer is reset before filling, so each job's list starts from the
                    // sequencer's start value. count values are taken, one per label of a set, and
                    // every set reuses the same list.
                    sequenceList.Clear();
                    sequencer.Reset();
                    for (int i = 1; i <= count; i++)
                    {
                        sequenceList.Add(sequencer.Value);
                        sequencer.Next();
                    }

                    // reverse the sequence if so configured
                    if (sequenceReverseDisplay)
                    {
                        // A new list is built from the reversed values, so three values a, b, c
                        // print as c, b, a.
                        sequenceList = new List<string>(sequenceList.Reverse());
                    }
                }

                // print options we won't want to change between pages or labels
                PrintOptions options = new PrintOptions()
                                       {
                                           IsLast = false,
                                           Count = 1,
                                           Cut = false,
                                           Gap = gap,
                                           GapOffset = gapOffset,
                                           Margin = margin,
                                           SheetData = sheet,
                                           Speed = printer.Speed,
                                           Heat = printer.Heat,
                                           PageSize = pageSize,
                                           LabelMedia = label.SheetData.TTMedia,
                                           Rotate = rotate,
                                           XOffset = printer.XOffset,
                                           YOffset = printer.YOffset
                                       };

                // Print each label
                for (int j = 1; j <= printSets; j++)
                {
                    // One options object is shared across the job, and only Cut and IsLast change
                    // per label. BeginPage and EndPage therefore see the values of the label that
                    // opens or closes the page.
                    for (int i = 1; i <= count; i++)
                    {
                        // The index i-1 requires sequenceList to hold at least count entries.
                        // The list was filled with exactly that many above.
                        string text = textContainsSequence ? InsertSequence(Text, sequenceList[i-1]) : Text;

                        // Determine if this is the last label this page
                        if (printer.CutEnabled)
                        {
                            // Cut is reset for each label so a cut does not carry over from the
                            // previous one. With count 5 and CutEvery 2, cuts follow labels 2 and
                            // 4 of each set, and CutAtEnd adds one after label 5 of the last set.
                            // When the printer cannot cut, Cut keeps its initial false.
                            options.Cut = false;
                            if (CutEach && (i % CutEvery) == 0)
                            {
                                options.Cut = true;
                            }

                            if (i == count && j == printSets && CutAtEnd)
                            {
                                options.Cut = true;
                            }
                        }

                        // The last label of each set gets the printer's finishing feed.
                        options.IsLast = i == count;

                        // compute text origin width
                        double offsetX = x*(labelWidth + label.SheetData.ColumnGap);
                        // With labelWidth 1.0 and ColumnGap 0.125, the label in column 2 starts at
                        // 2.25. Every label sits at y 0 on its page.
                        Point origin = new Point(offsetX, 0);
                        Size size = new Size(labelWidth, labelHeight);

                        // start a page if this is the first label
                        if (x == 0)
                        {
                            // Column 0 opens a new page with the current label's options.
                            printer.BeginPage(options, label);
                        }

                        // draw this label
                        printer.DrawString(text,this.Alignment, this.Font, this.FontSize, origin, size, this.inversePrint, this.useDebugBox);

                        // end the page if we've printed all the columns
                        x++;
                        // With 3 columns, one set and count 7, pages close after labels 3 and 6.
                        // Label 7 is left on a partly filled page, which the EndPage after the
                        // loops closes.
                        if (x >= label.SheetData.Columns)
                        {
                            printer.EndPage(options);
                            x = 0;
                        }
                    }
                }

                // end last page if there are labels left on it
                if (x != 0)
                {
                    printer.EndPage(options);
                }

                // end the printing job
                jobBegun = false;
                // The flag is cleared first, so if EndPrinting itself throws, the handler below
                // does not call it a second time.
                printer.EndPrinting();

                // update sequence value
                if (this.isSequence)
                {
                    // Written through the setter, so the value is upper-cased, the preview
                    // refreshes and the value is saved. The next job starts from it.
                    this.SequenceValue = sequencer.CurrentValue;
                }
            }
            catch (Exception ex)
            {
                Trace.Error("Exception during printing: {0}", ex);
                Reporter.ReportError("Unable to Print the Banner");
                // The job is ended only if BeginPrinting succeeded, and a failure while ending it
                // is only traced. The lines after the handler therefore still clear IsPrinting and
                // publish PrintJobEnded.
                try
                {
                    if (jobBegun)
                    {
                        printer.EndPrinting();
                    }
                }
                catch (Exception endException)
                {
                    Trace.Error("Exception ending the print job: {0}", endException);
                }
            }

            // done printing
            this.IsPrinting = false;
            messenger.Publish(new PrintJobEnded(this));
        }

        /// <summary>
        /// Test if a banner template contains sequence markup
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static bool TextContainsSequenceMarkup(string text)
        {
            // "Rack {+1}" and "**{+1}**" match, while "Rack 1" does not.
            Regex r = new Regex(SequenceMarkupPattern);
            return r.IsMatch(text);
        }

        /// <summary>
        /// Replace the sequence markup with the replacement string
        /// </summary>
        /// <param name="input"></param>
        /// <param name="replacement"></param>
        /// <returns></returns>
        private static string InsertSequence(string input, string replacement)
        {
            // Every match of the chosen pattern is replaced, so "Port {+1}" with "12" gives "Port
            // 12".
            Regex seqRegex = new Regex(BuildSequenceReplacePattern(input));
            return seqRegex.Replace(input, replacement);
        }

        /// <summary>
        /// Determines which sequence markup reqular expresssion to apply to an input string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string BuildSequenceReplacePattern(string input)
        {
            // Only the first match decides the pattern, which is then applied to all markup in the
            // text.
            Regex sequencePattern = new Regex(SequenceMarkupPattern);
            Match m = sequencePattern.Match(input);

            // "**{+1}**" has the same first tag before and after, so only the braced part is
            // replaced and "**12**" keeps its formatting. A single run before the brace, as in
            // "**{+1}", or a single run after it, uses the bare marker and gives "**12". Only the
            // first tag of each run is compared, through Captures[0].
            if (m.Groups[1].Success && m.Groups[5].Success && m.Groups[1].Captures[0].Value == m.Groups[5].Captures[0].Value)
            {
                // case where the formatting surrounds the entire markup and is symmetrical
                return InternalSequenceMarkupPattern;
            }
            else if (m.Groups[1].Success && !m.Groups[2].Success && !m.Groups[3].Success && !m.Groups[4].Success && !m.Groups[5].Success)
            {
                // case where there is exactly 1 leading format tag
                return SimpleSequenceMarkupPattern;
            }
            else if (m.Groups[5].Success && !m.Groups[2].Success && !m.Groups[3].Success && !m.Groups[4].Success && !m.Groups[1].Success)
            {
                // case where there is exactly 1 falling format tag
                return SimpleSequenceMarkupPattern;
            }
            else
            {
                // Any other mix, such as "**{+1}__" or tags only inside the braces, replaces the
                // whole markup including its tags, giving plain "12".
                return SequenceMarkupPattern;
            }
        }

        #endregion

        #region Message Handling
        /// <summary>
        /// Reloads all banner settings from the saved file, not only the printer list, then
        /// refreshes PrinterList for the picker.
        /// </summary>
        private void OnPrinterRepositoryChanged(RepositoryChanged<Printer> message)
        {
            Initialize();
            RaisePropertyChanged(() => PrinterList);
        }

        private void OnAlignmentChanged(AlignmentChangedMessage message)
        {
            // Goes through the setter, so an unchanged alignment is ignored and a new one is
            // saved.
            this.Alignment = message.Alignment;
        }
        #endregion
    }
}
