// Stand-in for the Android part of MvvmCross 3: the setup flow, the main-thread dispatcher, the
// current top activity, the asset resource loader, and the Dialog library's resource fields.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.ResourceLoader;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace Cirrious.MvvmCross.Droid.Platform
{
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool RequestMainThreadAction(Action action)
        {
            Device.Current.RunOnMainThread(action);
            return true;
        }
    }

    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity
        {
            get { return Device.Current.TopActivity; }
        }
    }

    /// <summary>
    /// Reads the app's assets.
    /// </summary>
    public class MvxAndroidResourceLoader : IMvxResourceLoader
    {
        public string GetTextResource(string resourcePath)
        {
            using (var reader = new StreamReader(Application.Context.Assets.Open(resourcePath)))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Trace, IoC, platform services, the plugins of the app's bootstrap classes, the app and its
    /// Initialize, views and value converters found by name, then InitializeLastChance.
    /// </summary>
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; private set; }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxTrace CreateDebugTrace()
        {
            return null;
        }

        protected virtual void InitializeLastChance()
        {
        }

        public virtual void Initialize()
        {
            MvxSimpleIoCContainer.Initialize();
            var trace = CreateDebugTrace();
            if (trace != null)
            {
                Mvx.RegisterSingleton<IMvxTrace>(trace);
            }
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            Mvx.RegisterSingleton<IMvxResourceLoader>(new MvxAndroidResourceLoader());
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());

            var appAssembly = GetType().Assembly;
            foreach (var bootstrap in appAssembly.CreatableTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t)))
            {
                ((IMvxBootstrapAction)Activator.CreateInstance(bootstrap)).Run();
            }

            var app = CreateApp();
            Mvx.RegisterSingleton<IMvxApplication>(app);
            app.Initialize();

            var presenter = new MvxAndroidViewPresenter(appAssembly, app.GetType().Assembly);
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(presenter);
            Mvx.RegisterSingleton<IMvxValueConverterLookup>(new MvxValueConverterRegistry(appAssembly, app.GetType().Assembly));

            InitializeLastChance();
        }
    }
}

namespace Cirrious.MvvmCross.Dialog.Droid
{
    public abstract class MvxAndroidDialogSetup : Cirrious.MvvmCross.Droid.Platform.MvxAndroidSetup
    {
        protected MvxAndroidDialogSetup(Context applicationContext) : base(applicationContext)
        {
        }
    }

    /// <summary>
    /// The Dialog library's resource ids, which the app's generated Resource class assigns.
    /// </summary>
    public static class Resource
    {
        public static class Drawable
        {
            public static int dialog_disclosure, dialog_expander_ic_minimized, dialog_icon,
                dialog_spinner_default_holo_dark, dialog_spinner_default_holo_light;
        }

        public static class Id
        {
            public static int dialog_BoolField, dialog_Button, dialog_DisclosureField, dialog_HtmlField,
                dialog_ImageLeft, dialog_ImageRight, dialog_LabelField, dialog_LabelPercentageField,
                dialog_LabelSubtextField, dialog_Panel, dialog_RadioButtonList, dialog_SliderField,
                dialog_Spinner, dialog_ValueField, iFormFieldValue;
        }

        public static class Layout
        {
            public static int dialog_achievements, dialog_boolfieldleft, dialog_boolfieldright,
                dialog_boolfieldsubleft, dialog_boolfieldsubright, dialog_button, dialog_datefield,
                dialog_fieldsetlabel, dialog_floatimage, dialog_html, dialog_labeldisclosure,
                dialog_labelfieldbelow, dialog_labelfieldright, dialog_multiline_labelfieldbelow,
                dialog_onofffieldright, dialog_panel, dialog_root, dialog_selectlist,
                dialog_selectlistfield, dialog_textarea, dialog_textfieldbelow, dialog_textfieldright;
        }
    }
}
