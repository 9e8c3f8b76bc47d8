// Plain stand-in for the phone: it starts the app, runs its main thread, keeps the activity stack,
// tabs, dialogs and toasts, and reads one command a line, printing what a person would see.
// Commands: screen, tap ID, type ID TEXT, select ID INDEX, progress ID N, item ID INDEX,
// longitem ID INDEX, selection ID START END, tab N, menu, menu ID, up, back, dialog BUTTON,
// wait MS, start ACTIVITY, quit. IDs are resource names.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Device
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly List<object> stack = new List<object>();
        private readonly HashSet<Activity> resumed = new HashSet<Activity>();
        private readonly List<Dialog> dialogs = new List<Dialog>();
        private readonly List<string> toasts = new List<string>();
        private readonly List<Exception> crashes = new List<Exception>();
        private readonly Thread mainThread;
        private readonly Assembly app;
        private readonly Type resource;
        private readonly string folder;
        private StringWriter output = new StringWriter();
        private int pending;

        private Device(Assembly app, string folder)
        {
            this.app = app;
            resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            this.folder = folder;
            mainThread = new Thread(() =>
            {
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        crashes.Add(e);
                        output.WriteLine("!! crash: " + (e is TargetInvocationException ? e.InnerException : e));
                    }
                    finally
                    {
                        Interlocked.Decrement(ref pending);
                    }
                }
            });
            mainThread.IsBackground = true;
            mainThread.Start();
        }

        public static Device Current { get; private set; }

        /// <summary>
        /// What the app threw on its main thread so far.
        /// </summary>
        public IList<Exception> Crashes
        {
            get { return crashes; }
        }

        /// <summary>
        /// The activity on top of the stack, or null when something outside the app is shown.
        /// </summary>
        public Activity TopActivity
        {
            get { return Top as Activity; }
        }

        internal static string ExternalStoragePath
        {
            get { return Path.Combine(Current.folder, "sdcard"); }
        }

        /// <summary>
        /// Gives the app its own Personal folder (HOME, where .NET finds it as data/Documents) and
        /// external storage (sdcard) under the device folder, creates its application object and
        /// starts its launcher activity.
        /// </summary>
        public static Device Boot(Assembly app, string deviceFolder)
        {
            if (Current != null)
            {
                Current.Shutdown();
            }
            // The app waits on socket connects in pool threads, and on .NET a connect's completion needs a pool thread too.
            ThreadPool.SetMinThreads(32, 32);
            var folder = Path.GetFullPath(deviceFolder);
            Directory.CreateDirectory(Path.Combine(folder, "sdcard"));
            Directory.CreateDirectory(Path.Combine(folder, "data", "Documents"));
            System.Environment.SetEnvironmentVariable("HOME", Path.Combine(folder, "data"));
            var device = Current = new Device(app, folder);
            device.Run(() =>
            {
                var applicationType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                var application = applicationType == null ? new Application()
                    : (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                Application.Context = application;
                application.OnCreate();
                var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>() != null && t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
                device.StartActivity(application, new Intent(application, launcher));
            });
            return device;
        }

        public void Shutdown()
        {
            queue.CompleteAdding();
            mainThread.Join();
        }

        public void RunOnMainThread(Action action)
        {
            if (Thread.CurrentThread == mainThread)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        /// <summary>
        /// Queues the action for the main thread, as a phone's looper does; once the device is
        /// shut down, nothing runs any more.
        /// </summary>
        private void Post(Action action)
        {
            Interlocked.Increment(ref pending);
            try
            {
                queue.Add(action);
            }
            catch (InvalidOperationException)
            {
                Interlocked.Decrement(ref pending);
            }
        }

        /// <summary>
        /// Runs the action on the main thread, then waits until the main thread has nothing left
        /// to do.
        /// </summary>
        private void Run(Action action)
        {
            Post(action);
            while (Volatile.Read(ref pending) > 0)
            {
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Reads commands until quit or the end of the input.
        /// </summary>
        public void Run(TextReader input, TextWriter writer)
        {
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                writer.Write(Command(line));
                writer.Flush();
            }
        }

        /// <summary>
        /// Carries out one command and returns what the device printed.
        /// </summary>
        public string Command(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return string.Empty;
            }
            if (words[0] == "wait")
            {
                Thread.Sleep(int.Parse(words[1]));
            }
            Run(() =>
            {
                try
                {
                    Execute(words[0], words.Skip(1).ToArray());
                }
                catch (DeviceException e)
                {
                    output.WriteLine(e.Message);
                }
            });
            var printed = output.ToString();
            output = new StringWriter();
            return printed;
        }

        private class DeviceException : Exception
        {
            public DeviceException(string message) : base(message)
            {
            }
        }

        private void Execute(string verb, string[] args)
        {
            switch (verb)
            {
                case "screen":
                    Screen();
                    break;
                case "wait":
                    break;
                case "tap":
                    FindView<View>(args).PerformClick();
                    break;
                case "type":
                    var field = FindView<TextView>(args);
                    field.Text = args.Length > 1 ? args[1] : string.Empty;
                    if (field is EditText)
                    {
                        ((EditText)field).SetSelection(field.Text.Length);
                    }
                    break;
                case "select":
                    FindView<Spinner>(args).SetSelection(Number(args, 1));
                    break;
                case "progress":
                    FindView<SeekBar>(args).Progress = Number(args, 1);
                    break;
                case "item":
                    FindView<AdapterView>(args).PerformItemClick(Number(args, 1));
                    break;
                case "longitem":
                    FindView<AdapterView>(args).PerformItemLongClick(Number(args, 1));
                    break;
                case "selection":
                    var numbers = args[1].Split(' ');
                    FindView<EditText>(args).SetSelection(int.Parse(numbers[0]), int.Parse(numbers[numbers.Length - 1]));
                    break;
                case "tab":
                    ((TabActivity)ShownActivity()).TabHost.CurrentTab = Number(args, 0);
                    break;
                case "menu":
                    Menu(args);
                    break;
                case "up":
                    if (!ShownActivity().ActionBar.DisplayHomeAsUp)
                    {
                        throw new DeviceException("no up button here");
                    }
                    ShownActivity().OnMenuItemSelected(0, new Views.Menu { ItemId = Android.Resource.Id.Home, Title = "Up" });
                    break;
                case "back":
                    Back();
                    break;
                case "dialog":
                    PressDialogButton(args);
                    break;
                case "start":
                    var type = app.GetTypes().FirstOrDefault(t => t.Name == args[0] && typeof(Activity).IsAssignableFrom(t));
                    if (type == null)
                    {
                        throw new DeviceException("no activity " + args[0]);
                    }
                    StartActivity(Application.Context, new Intent(Application.Context, type));
                    break;
                default:
                    throw new DeviceException("unknown command " + verb);
            }
        }

        private static int Number(string[] args, int index)
        {
            int number;
            if (args.Length <= index || !int.TryParse(args[index].Split(' ')[0], out number))
            {
                throw new DeviceException("a number is missing");
            }
            return number;
        }

        private object Top
        {
            get { return stack.LastOrDefault(); }
        }

        private Activity ShownActivity()
        {
            var activity = Top as Activity;
            if (activity == null)
            {
                throw new DeviceException("no activity of the app is shown");
            }
            return activity;
        }

        private T FindView<T>(string[] args) where T : View
        {
            if (args.Length == 0)
            {
                throw new DeviceException("which view?");
            }
            var activity = ShownActivity();
            var group = activity as ActivityGroup;
            var id = ResourceId("@id/" + args[0].Split(' ')[0]);
            var view = (group != null && group.CurrentActivity != null ? group.CurrentActivity.FindViewById(id) : null)
                ?? activity.FindViewById(id);
            if (!(view is T) || !IsShown(view))
            {
                throw new DeviceException(string.Format("no {0} {1} on the screen", typeof(T).Name, args[0]));
            }
            return (T)view;
        }

        private static bool IsShown(View view)
        {
            for (; view != null; view = view.Parent)
            {
                if (view.Visibility != ViewStates.Visible)
                {
                    return false;
                }
            }
            return true;
        }

        #region Activities

        internal void StartActivity(Context from, Intent intent)
        {
            RunOnMainThread(() => Post(() =>
            {
                if (intent.Component == null)
                {
                    Leave(Top as Activity);
                    stack.Add(intent);
                    return;
                }
                var activity = Create(intent, null);
                if (activity.IsFinishing)
                {
                    return;
                }
                Leave(Top as Activity);
                stack.Add(activity);
                Resume(activity);
            }));
        }

        private Activity Create(Intent intent, Activity parent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            var attribute = intent.Component.GetCustomAttribute<ActivityAttribute>();
            activity.Intent = intent;
            activity.Parent = parent;
            activity.Title = attribute != null && attribute.Label != null ? attribute.Label : intent.Component.Name;
            activity.PerformCreate();
            return activity;
        }

        /// <summary>
        /// A NoHistory activity is finished once another one covers it.
        /// </summary>
        private void Leave(Activity activity)
        {
            if (activity == null)
            {
                return;
            }
            Pause(activity);
            var attribute = activity.GetType().GetCustomAttribute<ActivityAttribute>();
            if (attribute != null && attribute.NoHistory)
            {
                stack.Remove(activity);
                Destroy(activity);
            }
        }

        private void Resume(Activity activity)
        {
            if (resumed.Add(activity))
            {
                activity.PerformResume();
            }
            var group = activity as ActivityGroup;
            if (group != null && group.CurrentActivity != null)
            {
                Resume(group.CurrentActivity);
            }
        }

        private void Pause(Activity activity)
        {
            var group = activity as ActivityGroup;
            if (group != null && group.CurrentActivity != null)
            {
                Pause(group.CurrentActivity);
            }
            if (resumed.Remove(activity))
            {
                activity.PerformPause();
            }
        }

        private void Destroy(Activity activity)
        {
            var group = activity as ActivityGroup;
            if (group != null)
            {
                foreach (var child in group.Children.Values)
                {
                    Destroy(child);
                }
            }
            dialogs.RemoveAll(d => d.Context == activity);
            activity.PerformDestroy();
        }

        internal void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            RunOnMainThread(() => Post(() =>
            {
                if (!stack.Contains(activity))
                {
                    if (activity.Parent == null)
                    {
                        Destroy(activity);
                    }
                    return;
                }
                var wasTop = Top == activity;
                Pause(activity);
                stack.Remove(activity);
                Destroy(activity);
                if (wasTop && Top is Activity)
                {
                    Resume((Activity)Top);
                }
            }));
        }

        /// <summary>
        /// Starts the tab's activity the first time it is shown.
        /// </summary>
        internal void ShowTab(ActivityGroup group, Intent intent)
        {
            Activity child;
            if (!group.Children.TryGetValue(intent, out child))
            {
                group.Children[intent] = child = Create(intent, group);
            }
            var old = group.CurrentActivity;
            group.CurrentActivity = child;
            if (resumed.Contains(group))
            {
                if (old != null)
                {
                    Pause(old);
                }
                Resume(child);
            }
        }

        private void Back()
        {
            var dialog = dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Dismiss();
                }
                return;
            }
            if (Top is Intent)
            {
                stack.RemoveAt(stack.Count - 1);
                if (Top is Activity)
                {
                    Resume((Activity)Top);
                }
                return;
            }
            ShownActivity().OnBackPressed();
        }

        #endregion

        #region Dialogs, toasts and menus

        internal void ShowDialog(Dialog dialog)
        {
            RunOnMainThread(() => dialogs.Add(dialog));
        }

        internal void DismissDialog(Dialog dialog)
        {
            RunOnMainThread(() => dialogs.Remove(dialog));
        }

        internal void ShowToast(Toast toast)
        {
            var texts = new List<string>();
            Texts(toast.View, texts);
            RunOnMainThread(() => toasts.Add(string.Join(" ", texts)));
        }

        private static void Texts(View view, List<string> texts)
        {
            if (view is TextView)
            {
                texts.Add(((TextView)view).Text);
            }
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                Texts(group.GetChildAt(i), texts);
            }
        }

        private void PressDialogButton(string[] args)
        {
            var dialog = dialogs.LastOrDefault();
            var button = dialog == null || args.Length == 0 ? default(KeyValuePair<string, EventHandler<DialogClickEventArgs>>)
                : dialog.Buttons.FirstOrDefault(b => string.Equals(b.Key, args[0], StringComparison.OrdinalIgnoreCase));
            if (button.Key == null)
            {
                throw new DeviceException("no dialog button " + string.Join(" ", args));
            }
            dialog.Dismiss();
            button.Value(dialog, new DialogClickEventArgs());
        }

        private IMenu OptionsMenu(Activity activity)
        {
            var menu = new Views.Menu();
            activity.OnCreateOptionsMenu(menu);
            activity.OnPrepareOptionsMenu(menu);
            return menu;
        }

        private void Menu(string[] args)
        {
            var activity = ShownActivity();
            var menu = OptionsMenu(activity);
            var items = Enumerable.Range(0, menu.Size()).Select(menu.GetItem).ToList();
            if (args.Length == 0)
            {
                output.WriteLine("menu: " + string.Join(", ", items.Select(i => ResourceName("Id", i.ItemId) + " (" + i.Title + ")")));
                return;
            }
            var item = items.FirstOrDefault(i => ResourceName("Id", i.ItemId) == args[0]);
            if (item == null)
            {
                throw new DeviceException("no menu item " + args[0]);
            }
            activity.OnMenuItemSelected(0, item);
        }

        #endregion

        #region Screen

        private void Screen()
        {
            var top = Top;
            if (top == null)
            {
                output.WriteLine("(home screen: the app is not running)");
            }
            else if (top is Intent)
            {
                var intent = (Intent)top;
                var file = intent.Data == null ? null : intent.Data.Path;
                output.WriteLine("== outside the app: " + intent + (file == null ? "" : File.Exists(file) ? " (file exists)" : " (no such file)"));
            }
            else
            {
                var activity = (Activity)top;
                output.WriteLine("== " + activity.Title + " (" + activity.GetType().Name + ")" + (activity.ActionBar.DisplayHomeAsUp ? " [up]" : ""));
                Show(activity, activity.ContentView, "  ");
                var menu = OptionsMenu(activity);
                if (menu.Size() > 0)
                {
                    output.WriteLine("menu: " + string.Join(", ", Enumerable.Range(0, menu.Size()).Select(i => ResourceName("Id", menu.GetItem(i).ItemId))));
                }
            }
            foreach (var dialog in dialogs)
            {
                output.WriteLine("dialog: " + dialog.Title + ": " + dialog.Message + string.Concat(dialog.Buttons.Select(b => " [" + b.Key + "]")));
            }
            foreach (var toast in toasts)
            {
                output.WriteLine("toast: " + toast);
            }
            toasts.Clear();
        }

        private void Show(Activity activity, View view, string indent)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var name = ResourceName("Id", view.Id);
            var group = view as ViewGroup;
            if (view is TabWidget)
            {
                var host = ((TabActivity)activity).TabHost;
                output.WriteLine(indent + "tabs: " + string.Join(" | ", host.Tabs.Select((t, i) =>
                {
                    var texts = new List<string>();
                    Texts(t.Indicator, texts);
                    return (i == host.CurrentTab ? "*" : "") + string.Join(" ", texts);
                })));
                return;
            }
            if (view.Id == Android.Resource.Id.TabContent && activity is ActivityGroup && ((ActivityGroup)activity).CurrentActivity != null)
            {
                var child = ((ActivityGroup)activity).CurrentActivity;
                output.WriteLine(indent + "-- " + child.Title + " (" + child.GetType().Name + ")");
                Show(child, child.ContentView, indent);
                return;
            }
            var text = view.ScreenText();
            if (name != null || text != null)
            {
                output.WriteLine(indent + (name ?? "-") + " " + view.GetType().Name + (text == null ? "" : ": " + text));
            }
            var adapterView = view as ListView;
            if (adapterView != null && adapterView.Adapter != null)
            {
                for (int i = 0; i < adapterView.Adapter.Count; i++)
                {
                    var texts = new List<string>();
                    ItemTexts(adapterView.Adapter.GetView(i, null, adapterView), texts);
                    output.WriteLine(indent + "  [" + i + "] " + string.Join(" | ", texts));
                }
                return;
            }
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                Show(activity, group.GetChildAt(i), indent + "  ");
            }
        }

        private static void ItemTexts(View view, List<string> texts)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            var text = view.ScreenText();
            if (text != null)
            {
                texts.Add(text);
            }
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                ItemTexts(group.GetChildAt(i), texts);
            }
        }

        #endregion

        #region Resources

        /// <summary>
        /// The app's generated Resource class, or one of its nested classes.
        /// </summary>
        internal static Type ResourceClass(string kind)
        {
            return kind == null ? Current.resource : Current.resource.GetNestedType(kind);
        }

        /// <summary>
        /// The id of a reference such as @+id/name, @layout/name or @android:id/tabhost.
        /// </summary>
        public static int ResourceId(string reference)
        {
            var parts = reference.TrimStart('@', '+').Split('/');
            var kind = parts[0].Replace("android:", "");
            var owner = parts[0].StartsWith("android:") ? typeof(Android.Resource.Id)
                : ResourceClass(char.ToUpperInvariant(kind[0]) + kind.Substring(1));
            var fields = owner.GetFields(BindingFlags.Public | BindingFlags.Static);
            var field = fields.FirstOrDefault(f => f.Name == parts[1])
                ?? fields.FirstOrDefault(f => string.Equals(f.Name, parts[1], StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                throw new DeviceException("no resource " + reference);
            }
            return (int)field.GetValue(null);
        }

        /// <summary>
        /// The name of a resource id of the app (kind Id, Layout, Menu or Drawable), or null.
        /// </summary>
        public static string ResourceName(string kind, int id)
        {
            var owners = kind == "Id" ? new[] { ResourceClass(kind), typeof(Android.Resource.Id) } : new[] { ResourceClass(kind) };
            return owners.SelectMany(o => o.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)
                .Select(f => f.Name).FirstOrDefault();
        }

        #endregion
    }
}
