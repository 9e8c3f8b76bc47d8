using Cirrious.CrossCore;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.JsonLocalisation;
using Cirrious.MvvmCross.ViewModels;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Model;
using TagPrintMobile.Core.Services;
using TagPrintMobile.Core.ViewModels;

namespace TagPrintMobile.Core
{
    /// <summary>
    /// Registers the app's services. The repositories open their databases at the first resolve,
    /// after the setup has copied them.
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            Mvx.LazyConstructAndRegisterSingleton<IRepository<Printer>, PrinterRepository>();
            Mvx.LazyConstructAndRegisterSingleton<IRepository<Driver>, DriverRepository>();
            Mvx.LazyConstructAndRegisterSingleton<IRepository<Tutorial>, TutorialRepository>();
            Mvx.LazyConstructAndRegisterSingleton<IRepository<TIA606>, TIA606Repository>();
            Mvx.LazyConstructAndRegisterSingleton<LabelRepository, LabelRepository>();
            Mvx.LazyConstructAndRegisterSingleton<IRepositoryService<Printer>, RepositoryService<Printer>>();

            var errors = new ErrorApplicationObject();
            Mvx.RegisterSingleton<IErrorReporter>(errors);
            Mvx.RegisterSingleton<IErrorSource>(errors);

            var textProviderBuilder = new TextProviderBuilder();
            Mvx.RegisterSingleton<IMvxTextProviderBuilder>(textProviderBuilder);
            Mvx.RegisterSingleton<IMvxTextProvider>(textProviderBuilder.TextProvider);

            RegisterAppStart<HomeViewModel>();
        }
    }
}
