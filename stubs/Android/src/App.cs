// Plain stand-in for Mono.Android's Android.App types: activities (their lifecycle is driven by
// the device in Device.cs), the application object, action bar, dialogs and tab activities.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        /// <summary>
        /// The running app's application object, set by the device when it starts the app.
        /// </summary>
        public static Context Context { get; internal set; }

        public virtual void OnCreate()
        {
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        public bool DisplayHomeAsUp { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUp = showHomeAsUp;
        }
    }

    public class Activity : ContextWrapper
    {
        private readonly ActionBar actionBar = new ActionBar();

        public Activity()
        {
        }

        public Intent Intent { get; set; }

        public ActionBar ActionBar
        {
            get { return actionBar; }
        }

        public bool IsFinishing { get; internal set; }

        public string Title { get; set; }

        /// <summary>
        /// The activity group that holds this one as a tab, if any.
        /// </summary>
        public Activity Parent { get; internal set; }

        internal View ContentView { get; private set; }

        public Application Application
        {
            get { return (Application)Application.Context; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        internal void PerformCreate()
        {
            OnCreate(null);
            OnStart();
        }

        internal void PerformResume()
        {
            OnResume();
        }

        internal void PerformPause()
        {
            OnPause();
        }

        internal void PerformDestroy()
        {
            OnDestroy();
            JavaFinalize();
        }

        public virtual void SetContentView(int layoutResId)
        {
            SetContentView(LayoutInflater.Inflate(layoutResId, null));
        }

        public virtual void SetContentView(View view)
        {
            ContentView = view;
        }

        public View FindViewById(int id)
        {
            return ContentView == null ? null : ContentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        /// <summary>
        /// As on a phone, a chosen menu item (or the action bar's up button) goes on to
        /// OnOptionsItemSelected.
        /// </summary>
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }

        public void InvalidateOptionsMenu()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void Finish()
        {
            Device.Current.Finish(this);
        }
    }

    /// <summary>
    /// Holds the activities of its tabs.
    /// </summary>
    public class ActivityGroup : Activity
    {
        internal readonly Dictionary<Intent, Activity> Children = new Dictionary<Intent, Activity>();

        public Activity CurrentActivity { get; internal set; }
    }

    public class TabActivity : ActivityGroup
    {
        public TabHost TabHost
        {
            get { return FindViewById<TabHost>(Android.Resource.Id.TabHost); }
        }
    }

    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public bool Cancelable { get; set; }

        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public void Show()
        {
            Device.Current.ShowDialog(this);
        }

        public void Dismiss()
        {
            Device.Current.DismissDialog(this);
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }
    }

    public class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context)
        {
            Cancelable = true;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(text, handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(text, handler);
            }

            private Builder AddButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }
    }
}
