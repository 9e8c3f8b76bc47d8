// Stand-in for the Android part of MvvmCross 3: activities bound to view models, the splash
// screen that runs the setup once, and the presenter that shows view models as activities found
// by name (XxxView for XxxViewModel).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxAndroidViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void Close(IMvxViewModel viewModel);
    }

    /// <summary>
    /// Hands a request or a view model instance to the activity an intent starts.
    /// </summary>
    internal static class MvxViewModelIntents
    {
        private const string Key = "MvxLaunchData";
        private static readonly Dictionary<string, object> pending = new Dictionary<string, object>();

        public static Intent For(Context context, Type viewType, object requestOrViewModel)
        {
            var key = Guid.NewGuid().ToString();
            lock (pending)
            {
                pending[key] = requestOrViewModel;
            }
            return new Intent(context, viewType).PutExtra(Key, key);
        }

        /// <summary>
        /// An activity started without a request gets its view model by name, without values.
        /// </summary>
        public static IMvxViewModel Load(Activity activity)
        {
            object launch = null;
            var key = activity.Intent == null ? null : activity.Intent.GetStringExtra(Key);
            lock (pending)
            {
                if (key != null && pending.TryGetValue(key, out launch))
                {
                    pending.Remove(key);
                }
            }
            if (launch is IMvxViewModel)
            {
                return (IMvxViewModel)launch;
            }
            var request = launch as MvxViewModelRequest;
            if (request == null)
            {
                var viewModelType = MvxAndroidViewPresenter.ViewModelTypeFor(activity.GetType());
                if (viewModelType == null)
                {
                    return null;
                }
                request = new MvxViewModelRequest(viewModelType, null);
            }
            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
        }
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter, IMvxViewDispatcher
    {
        private static Dictionary<Type, Type> viewTypes = new Dictionary<Type, Type>();

        public MvxAndroidViewPresenter(Assembly viewAssembly, Assembly viewModelAssembly)
        {
            viewTypes = viewAssembly.GetTypes()
                .Where(t => typeof(Activity).IsAssignableFrom(t) && t.Name.EndsWith("View"))
                .Select(t => new { View = t, ViewModel = viewModelAssembly.GetTypes().FirstOrDefault(vm => vm.Name == t.Name + "Model") })
                .Where(p => p.ViewModel != null && typeof(IMvxViewModel).IsAssignableFrom(p.ViewModel))
                .ToDictionary(p => p.ViewModel, p => p.View);
        }

        public static Type ViewTypeFor(Type viewModelType)
        {
            return viewTypes[viewModelType];
        }

        public static Type ViewModelTypeFor(Type viewType)
        {
            return viewTypes.Where(p => p.Value == viewType).Select(p => p.Key).FirstOrDefault();
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            Device.Current.RunOnMainThread(() => Show(request));
            return true;
        }

        public void Show(MvxViewModelRequest request)
        {
            var context = (Context)Device.Current.TopActivity ?? Application.Context;
            context.StartActivity(MvxViewModelIntents.For(context, ViewTypeFor(request.ViewModelType), request));
        }

        /// <summary>
        /// Finishes the top activity when it shows that view model.
        /// </summary>
        public void Close(IMvxViewModel viewModel)
        {
            var view = Device.Current.TopActivity as IMvxAndroidView;
            if (view == null || view.ViewModel != viewModel)
            {
                Mvx.Warning("Ignoring close for {0}: it is not shown on top", viewModel);
                return;
            }
            ((Activity)view).Finish();
        }
    }

    public class MvxActivity : Activity, IMvxAndroidView
    {
        protected MvxActivity()
        {
            BindingContext = new MvxBindingContext();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get { return BindingContext.DataContext as IMvxViewModel; }
            set { BindingContext.DataContext = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (ViewModel == null)
            {
                ViewModel = MvxViewModelIntents.Load(this);
            }
        }

        public override void SetContentView(int layoutResId)
        {
            SetContentView(this.BindingInflate(layoutResId, null));
        }
    }

    public class MvxTabActivity : TabActivity, IMvxAndroidView
    {
        protected MvxTabActivity()
        {
            BindingContext = new MvxBindingContext();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get { return BindingContext.DataContext as IMvxViewModel; }
            set { BindingContext.DataContext = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (ViewModel == null)
            {
                ViewModel = MvxViewModelIntents.Load(this);
            }
        }

        public override void SetContentView(int layoutResId)
        {
            SetContentView(this.BindingInflate(layoutResId, null));
        }

        /// <summary>
        /// An intent for the view of this same view model instance, to show in a tab.
        /// </summary>
        protected Intent CreateIntentFor(IMvxViewModel subViewModel)
        {
            return MvxViewModelIntents.For(this, MvxAndroidViewPresenter.ViewTypeFor(subViewModel.GetType()), subViewModel);
        }
    }

    /// <summary>
    /// Runs the app's setup once per application, shows its layout, then starts the app.
    /// </summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        private static Context setupDoneFor;
        private readonly int resourceId;

        protected MvxSplashScreenActivity(int resourceId)
        {
            this.resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            if (setupDoneFor != ApplicationContext)
            {
                setupDoneFor = ApplicationContext;
                var setupType = GetType().Assembly.GetTypes().First(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract);
                ((MvxAndroidSetup)Activator.CreateInstance(setupType, ApplicationContext)).Initialize();
            }
            base.OnCreate(bundle);
            SetContentView(resourceId);
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }
}
