/*
 * Shows each error raised by the shared IErrorSource as a long toast, centred vertically, with the
 * message in the ErrorText view of ToastErrorLayout. The constructor subscribes, so IErrorSource
 * must already be registered when this is created.
 */
using Android.Content;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Droid.Services;

namespace TagPrintMobile.Droid
{
    public class ErrorDisplayer
    {
        private readonly Context _applicationContext;
        
        public ErrorDisplayer(Context applicationContext)
        {
            _applicationContext = applicationContext;
            
            var es = Mvx.Resolve<IErrorSource>();
            // The lambda captures this instance, so it stays reachable as long as the error source
            // holds the handler.
            es.ErrorReported += (sender, args) => ShowError(args.Message);
        }

        private void ShowError(string message)
        {
            // Inflates through the current top activity's binding context so MvvmCross bindings in
            // the layout apply. When no IMvxBindingContextOwner is on top, the cast yields null and
            // the application context inflates it instead.
            var contextOwner = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity as IMvxBindingContextOwner;
            var inflatedViewGroup = contextOwner != null
                ? contextOwner.BindingInflate(Resource.Layout.ToastErrorLayout, null)
                : ((LayoutInflater)_applicationContext.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.ToastErrorLayout, null);

            var textView = inflatedViewGroup.FindViewById<Android.Widget.TextView>(Resource.Id.ErrorText);
            textView.Text = message;

            // The toast is built on the application context given to the constructor, while its
            // view comes from the activity.
            var toast = new Android.Widget.Toast(_applicationContext);
            toast.SetGravity(Android.Views.GravityFlags.CenterVertical, 0, 0);

            toast.Duration = Android.Widget.ToastLength.Long;
            toast.View = inflatedViewGroup;

            toast.Show();
        }
    }
}
