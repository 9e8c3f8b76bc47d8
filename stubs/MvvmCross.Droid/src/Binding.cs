// Stand-in for MvvmCross 3's Android binding: local:MvxBind="Target Path[, Converter=Name]; ..."
// read from the layout, dotted source paths that follow PropertyChanged, two-way Text, Checked,
// Progress and SelectedItem, Click/ItemClick/ItemLongClick commands, value converters by name,
// and the MvxListView, MvxSpinner and MvxImageView widgets with item templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;

namespace Cirrious.CrossCore.Converters
{
    public interface IMvxValueConverterLookup
    {
        IMvxValueConverter Find(string converterName);
    }

    /// <summary>
    /// The value converters of the given assemblies, named without ValueConverter or Converter.
    /// </summary>
    public class MvxValueConverterRegistry : IMvxValueConverterLookup
    {
        private readonly Dictionary<string, IMvxValueConverter> converters;

        public MvxValueConverterRegistry(params Assembly[] assemblies)
        {
            converters = assemblies.SelectMany(a => a.CreatableTypes())
                .Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t))
                .ToDictionary(t => t.Name.EndsWith("ValueConverter") ? t.Name.Substring(0, t.Name.Length - "ValueConverter".Length)
                    : t.Name.EndsWith("Converter") ? t.Name.Substring(0, t.Name.Length - "Converter".Length) : t.Name,
                    t => (IMvxValueConverter)Activator.CreateInstance(t));
        }

        public IMvxValueConverter Find(string converterName)
        {
            return converters[converterName];
        }
    }
}

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        void RegisterBinding(View target, string bindingText);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxViewBinding> bindings = new List<MvxViewBinding>();
        private object dataContext;

        public object DataContext
        {
            get { return dataContext; }
            set
            {
                dataContext = value;
                foreach (var binding in bindings)
                {
                    binding.SetSource(value);
                }
            }
        }

        public void RegisterBinding(View target, string bindingText)
        {
            foreach (var description in bindingText.Split(';').Select(d => d.Trim()).Where(d => d.Length > 0))
            {
                var binding = new MvxViewBinding(target, description);
                bindings.Add(binding);
                binding.SetSource(dataContext);
            }
        }

        public void ClearAllBindings()
        {
            foreach (var binding in bindings)
            {
                binding.SetSource(null);
            }
            bindings.Clear();
        }
    }

    /// <summary>
    /// One "Target Path[, Converter=Name]" binding of a view.
    /// </summary>
    public class MvxViewBinding
    {
        private readonly View target;
        private readonly string targetName;
        private readonly string[] path;
        private readonly IMvxValueConverter converter;
        private readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> listeners =
            new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        private object source;
        private bool updatingTarget;

        public MvxViewBinding(View target, string description)
        {
            this.target = target;
            var parts = description.Split(',').Select(p => p.Trim()).ToArray();
            var words = parts[0].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            targetName = words[0];
            var sourcePath = words.Length > 1 ? words[1].Trim() : ".";
            path = sourcePath == "." ? new string[0] : sourcePath.Split('.');
            var converterName = parts.Skip(1).Where(p => p.StartsWith("Converter=")).Select(p => p.Substring("Converter=".Length)).FirstOrDefault();
            if (converterName != null)
            {
                converter = Mvx.Resolve<IMvxValueConverterLookup>().Find(converterName);
            }
            ListenToTarget();
        }

        public void SetSource(object newSource)
        {
            source = newSource;
            Listen();
            UpdateTarget();
        }

        private void Listen()
        {
            foreach (var listener in listeners)
            {
                listener.Key.PropertyChanged -= listener.Value;
            }
            listeners.Clear();
            var current = source;
            foreach (var name in path)
            {
                var notifier = current as INotifyPropertyChanged;
                if (notifier != null)
                {
                    var propertyName = name;
                    PropertyChangedEventHandler handler = (sender, args) =>
                    {
                        if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == propertyName)
                        {
                            Listen();
                            UpdateTarget();
                        }
                    };
                    notifier.PropertyChanged += handler;
                    listeners.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(notifier, handler));
                }
                current = Read(current, name);
            }
        }

        private static object Read(object obj, string name)
        {
            var property = obj == null ? null : obj.GetType().GetProperty(name);
            try
            {
                return property == null ? null : property.GetValue(obj);
            }
            catch (TargetInvocationException e)
            {
                Mvx.Warning("Binding source {0} failed: {1}", name, e.InnerException.Message);
                return null;
            }
        }

        private object SourceValue()
        {
            var current = source;
            foreach (var name in path)
            {
                current = Read(current, name);
            }
            return current;
        }

        private PropertyInfo TargetProperty
        {
            get { return target.GetType().GetProperty(targetName); }
        }

        private void UpdateTarget()
        {
            if (source == null || TargetProperty == null || TargetProperty.SetMethod == null)
            {
                return;
            }
            var value = SourceValue();
            try
            {
                if (converter != null)
                {
                    value = converter.Convert(value, TargetProperty.PropertyType, null, CultureInfo.CurrentUICulture);
                }
                value = ConvertTo(value, TargetProperty.PropertyType);
            }
            catch (Exception e)
            {
                Mvx.Warning("Binding {0} failed: {1}", targetName, e.Message);
                return;
            }
            if (Equals(TargetProperty.GetValue(target), value))
            {
                return;
            }
            updatingTarget = true;
            try
            {
                TargetProperty.SetValue(target, value);
            }
            finally
            {
                updatingTarget = false;
            }
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value.ToString());
            }
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Text, Checked, Progress and SelectedItem go back to the source; Click, ItemClick and
        /// ItemLongClick execute the bound command.
        /// </summary>
        private void ListenToTarget()
        {
            switch (targetName)
            {
                case "Click":
                    target.Click += (sender, args) => Execute(null);
                    return;
                case "ItemClick":
                    ((AdapterView)target).ItemClick += (sender, args) => Execute(((AdapterView)target).Adapter.GetItem(args.Position));
                    return;
                case "ItemLongClick":
                    ((AdapterView)target).ItemLongClick += (sender, args) => Execute(((AdapterView)target).Adapter.GetItem(args.Position));
                    return;
                case "Text":
                    if (target is EditText)
                    {
                        ((EditText)target).TextChanged += (sender, args) => UpdateSource();
                    }
                    return;
                case "Checked":
                    ((CompoundButton)target).CheckedChange += (sender, args) => UpdateSource();
                    return;
                case "Progress":
                    ((SeekBar)target).ProgressChanged += (sender, args) => UpdateSource();
                    return;
                case "SelectedItem":
                    ((AdapterView)target).ItemSelected += (sender, args) => UpdateSource();
                    return;
            }
        }

        private void Execute(object parameter)
        {
            var command = SourceValue() as ICommand;
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        private void UpdateSource()
        {
            if (updatingTarget || source == null || path.Length == 0)
            {
                return;
            }
            var owner = source;
            foreach (var name in path.Take(path.Length - 1))
            {
                owner = Read(owner, name);
            }
            var property = owner == null ? null : owner.GetType().GetProperty(path.Last());
            if (property == null || property.SetMethod == null || !property.SetMethod.IsPublic)
            {
                return;
            }
            try
            {
                var value = TargetProperty.GetValue(target);
                if (converter != null)
                {
                    value = converter.ConvertBack(value, property.PropertyType, null, CultureInfo.CurrentUICulture);
                }
                property.SetValue(owner, ConvertTo(value, property.PropertyType));
            }
            catch (Exception e)
            {
                Mvx.Warning("Binding {0} back failed: {1}", targetName, e.Message);
            }
        }
    }
}

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    public static class MvxAndroidBindingContextHelpers
    {
        /// <summary>
        /// Inflates the layout with the bindings of its local:MvxBind attributes in the owner's
        /// binding context.
        /// </summary>
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return Inflate((Context)owner, owner.BindingContext, resourceId, viewGroup);
        }

        internal static View Inflate(Context context, IMvxBindingContext bindingContext, int resourceId, ViewGroup viewGroup)
        {
            var inflater = new LayoutInflater(context) { Factory = new MvxBindingFactory(bindingContext) };
            return inflater.Inflate(resourceId, viewGroup);
        }

        private class MvxBindingFactory : LayoutInflater.IFactory
        {
            private readonly IMvxBindingContext bindingContext;

            public MvxBindingFactory(IMvxBindingContext bindingContext)
            {
                this.bindingContext = bindingContext;
            }

            public View OnCreateView(string name, Context context, IAttributeSet attrs)
            {
                var fullName = name.StartsWith("Mvx.") ? "Cirrious.MvvmCross.Binding.Droid.Views." + name.Substring("Mvx.".Length) : name;
                var view = LayoutInflater.CreateView(fullName, context, attrs);
                var binding = attrs.GetAttributeValue(null, "MvxBind");
                if (binding != null)
                {
                    bindingContext.RegisterBinding(view, binding);
                }
                return view;
            }
        }
    }
}

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    /// <summary>
    /// Item views from the item template, each bound to its item; without a template an item
    /// shows as its text.
    /// </summary>
    public class MvxAdapter : BaseAdapter
    {
        private readonly Context context;
        private readonly int itemTemplateId;
        private readonly List<object> items = new List<object>();
        private readonly Dictionary<int, View> views = new Dictionary<int, View>();

        public MvxAdapter(Context context, IAttributeSet attrs)
        {
            this.context = context;
            var template = attrs.GetAttributeValue(null, "MvxItemTemplate");
            itemTemplateId = template == null ? 0 : Device.ResourceId(template);
        }

        public IEnumerable ItemsSource
        {
            get { return items; }
            set
            {
                items.Clear();
                views.Clear();
                if (value != null)
                {
                    items.AddRange(value.Cast<object>());
                }
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override object GetItem(int position)
        {
            return items[position];
        }

        public int IndexOf(object item)
        {
            return items.FindIndex(i => Equals(i, item));
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view;
            if (!views.TryGetValue(position, out view))
            {
                if (itemTemplateId == 0)
                {
                    view = new TextView(context) { Text = Convert.ToString(items[position], CultureInfo.CurrentCulture) };
                }
                else
                {
                    var itemContext = new MvxBindingContext();
                    view = MvxAndroidBindingContextHelpers.Inflate(context, itemContext, itemTemplateId, null);
                    itemContext.DataContext = items[position];
                }
                views[position] = view;
            }
            return view;
        }
    }

    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Adapter = new MvxAdapter(context, attrs);
        }

        public IEnumerable ItemsSource
        {
            get { return ((MvxAdapter)Adapter).ItemsSource; }
            set { ((MvxAdapter)Adapter).ItemsSource = value; }
        }
    }

    public class MvxSpinner : Spinner
    {
        private object selectedItem;

        public MvxSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Adapter = new MvxAdapter(context, attrs);
            ItemSelected += (sender, args) => selectedItem = Adapter.GetItem(args.Position);
        }

        public IEnumerable ItemsSource
        {
            get { return ((MvxAdapter)Adapter).ItemsSource; }
            set
            {
                ((MvxAdapter)Adapter).ItemsSource = value;
                ShowSelection(((MvxAdapter)Adapter).IndexOf(selectedItem));
            }
        }

        /// <summary>
        /// An item that is not in the list selects nothing until the list holds it.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                ShowSelection(((MvxAdapter)Adapter).IndexOf(value));
            }
        }
    }

    public class MvxImageView : ImageView
    {
        public MvxImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string AssetImagePath { get; set; }

        protected override string ScreenText()
        {
            return "image " + AssetImagePath;
        }
    }
}
