using System.IO;

using Android.Content;

using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Dialog.Droid;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Droid.Services;
using TagPrintMobile.Droid.Helpers;
using Android.OS;

namespace TagPrintMobile.Droid
{
    public class Setup : MvxAndroidDialogSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        /// <summary>
        /// Runs at every startup: databases and settings are replaced from the bundled assets each
        /// time, while PDFs are copied only if absent.
        /// </summary>
        protected override void InitializeLastChance()
        {
            base.InitializeLastChance();

            // Copy settings files for first start-up of a new install or uninstall/reinstall
            // If database file is updated, copied it here.
            this.UpdateDatabase("labels.db");
            this.UpdateDatabase("xpress.data.db");
            this.CopySettingsFile("cabling.json");
            this.CopySettingsFile("equipment.json");
            this.CopySettingsFile("faceplate.json");
            this.CopySettingsFile("firestopping.json");
            this.CopySettingsFile("grounding.json");
            this.CopySettingsFile("patch.json");
            this.CopySettingsFile("rack.json");
            this.CopySettingsFile("spaces.json");
            this.CopySettingsFile("rapidnet.json");
            this.CopySettingsFile("modular.json");
            this.CopySettingsFile("cassette.json");
            this.CopySettingsFile("universal.json");
            this.CopySettingsFile("angled.json");
            this.CopySettingsFile("user_defined.json");
           
            this.CopyDocPdfAsset("Basics.pdf");
            this.CopyDocPdfAsset("Cabling.pdf");
            this.CopyDocPdfAsset("CofA.pdf");
            this.CopyDocPdfAsset("Equipment.pdf");
            this.CopyDocPdfAsset("Faceplate.pdf");
            this.CopyDocPdfAsset("Firestopping.pdf");
            this.CopyDocPdfAsset("Grounding.pdf");
            this.CopyDocPdfAsset("HowTo.pdf");
            this.CopyDocPdfAsset("Patch.pdf");
            this.CopyDocPdfAsset("Rack.pdf");
            this.CopyDocPdfAsset("RapidNet.pdf");
            this.CopyDocPdfAsset("Spaces.pdf");
            this.CopyQuickStartPdfAsset();
            
           
            // Assets are copied before the services are registered.
            new ErrorDisplayer(this.ApplicationContext);
            Mvx.RegisterType<IConnectionProvider, ConnectionProviderService>();
            Mvx.RegisterType<IViewModelCloser, DroidViewModelCloser>();
            Mvx.RegisterType<IRenderEngine, RenderEngine>();
            Mvx.RegisterSingleton<IImageHelper>(new ImageHelper());
        }

        protected override Cirrious.MvvmCross.ViewModels.IMvxApplication CreateApp()
        {
            return new TagPrintMobile.Core.App();
        }

        protected override Cirrious.CrossCore.Platform.IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

        /// <summary>
        /// Copied to the root of external storage, where AboutView opens it; an existing file is
        /// kept.
        /// </summary>
        private void CopyQuickStartPdfAsset()
        {
            string outputName = "TagPrint_Xpress_Data_QuickStart.pdf";

            string path = Android.OS.Environment.ExternalStorageDirectory.Path;
            string filename = Path.Combine(path, outputName);

            if (File.Exists(filename))
            {
                return;
            }

            using (BinaryReader br = new BinaryReader(this.ApplicationContext.Assets.Open(outputName)))
            {
                using (BinaryWriter bw = new BinaryWriter(new FileStream(filename, FileMode.Create)))
                {
                    byte[] buffer = new byte[2048];
                    int length = 0;
                    while ((length = br.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        bw.Write(buffer, 0, length);
                    }
                }
            }
        }

        /// <summary>
        /// Guides go to TagPrintXpress/Docs on external storage, the folder DataDisclosureView
        /// opens from.
        /// </summary>
        private void CopyDocPdfAsset(string filename)
        {
            var path = Path.Combine(Environment.ExternalStorageDirectory.Path, "TagPrintXpress/Docs");
            var file = Path.Combine(path, filename);

            if (File.Exists(file))
            {
                return;
            }

            var info = new FileInfo(file);
            info.Directory.Create();

            using (var br = new BinaryReader(this.ApplicationContext.Assets.Open(@"Docs/"+filename)))
            {
                using (var bw = new BinaryWriter(new FileStream(file, FileMode.Create)))
                {
                    byte[] buffer = new byte[2048];
                    int length = 0;
                    while ((length = br.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        bw.Write(buffer, 0, length);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes and re-copies every start, so any changes to the installed database are lost on
        /// the next launch.
        /// </summary>
        private void UpdateDatabase(string dbname)
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var file = Path.Combine(path, dbname);

            if (File.Exists(file))
            {
                File.Delete(file);
            }
            
            using (var br = new BinaryReader(this.ApplicationContext.Assets.Open(dbname)))
            {
                using (var bw = new BinaryWriter(new FileStream(file, FileMode.Create)))
                {
                    byte[] buffer = new byte[2048];
                    int length = 0;
                    while ((length = br.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        bw.Write(buffer, 0, length);
                    }
                }
            }
        }
        
        /// <summary>
        /// Settings files are overwritten on every start, so edits to them do not persist across
        /// launches.
        /// </summary>
        private void CopySettingsFile(string filename)
        {
            string assetName = "Settings/" + filename;

            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var file = Path.Combine(path, "Settings/" + filename);

            if (File.Exists(file))
            {
                File.Delete(file);
            }

            var info = new FileInfo(file);
            info.Directory.Create();

            using (var br = new BinaryReader(this.ApplicationContext.Assets.Open(assetName)))
            {
                using (var bw = new BinaryWriter(new FileStream(file, FileMode.Create)))
                {
                    byte[] buffer = new byte[2048];
                    int length = 0;
                    while ((length = br.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        bw.Write(buffer, 0, length);
                    }
                }
            }
        }
    }
}
