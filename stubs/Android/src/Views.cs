// Plain stand-in for Mono.Android's Android.Views types: views as plain objects, layouts
// inflated from the app's Resources/layout files and menus from Resources/menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Util;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Done = 6
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17
    }

    public enum SoftInput
    {
        AdjustResize = 16,
        AdjustPan = 32
    }

    public class View : Java.Lang.Object
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            var id = attrs.GetAttributeValue(AndroidNamespace, "id");
            if (id != null)
            {
                Id = Device.ResourceId(id);
            }
            var visibility = attrs.GetAttributeValue(AndroidNamespace, "visibility");
            if (visibility != null)
            {
                Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
            }
            ContentDescription = attrs.GetAttributeValue(AndroidNamespace, "contentDescription");
        }

        public event EventHandler Click;

        public Context Context { get; private set; }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public string ContentDescription { get; set; }

        public ViewGroup Parent { get; internal set; }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }

        public bool PerformClick()
        {
            var handler = Click;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return handler != null;
        }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>
        /// What a person sees of the view on the device's screen, or null for nothing.
        /// </summary>
        protected internal virtual string ScreenText()
        {
            return ContentDescription;
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public View GetChildAt(int index)
        {
            return children[index];
        }

        public virtual void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        public override View FindViewById(int id)
        {
            return base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        string Title { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);

        void Clear();

        int Size();

        IMenuItem GetItem(int index);
    }

    internal class Menu : IMenu, IMenuItem
    {
        private readonly List<IMenuItem> items = new List<IMenuItem>();

        public int ItemId { get; set; }

        public string Title { get; set; }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new Menu { ItemId = itemId, Title = title };
            items.Add(item);
            return item;
        }

        public void Clear()
        {
            items.Clear();
        }

        public int Size()
        {
            return items.Count;
        }

        public IMenuItem GetItem(int index)
        {
            return items[index];
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context)
        {
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            XNamespace android = View.AndroidNamespace;
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "menu", Device.ResourceName("Menu", menuRes) + ".xml");
            foreach (var item in XDocument.Load(path).Root.Elements("item"))
            {
                menu.Add(0, Device.ResourceId((string)item.Attribute(android + "id")), 0, (string)item.Attribute(android + "title"));
            }
        }
    }

    /// <summary>
    /// Builds views from the element names of a layout file; a factory may create them instead.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        public interface IFactory
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        private class XmlAttributeSet : IAttributeSet
        {
            private readonly XElement element;

            public XmlAttributeSet(XElement element)
            {
                this.element = element;
            }

            public string GetAttributeValue(string namespaceUri, string name)
            {
                var attribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName == name
                    && (namespaceUri == null || a.Name.NamespaceName == namespaceUri));
                return attribute == null ? null : attribute.Value;
            }
        }

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public IFactory Factory { get; set; }

        public View Inflate(int resource, ViewGroup root)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", Device.ResourceName("Layout", resource) + ".xml");
            var view = Create(XDocument.Load(path).Root);
            if (root != null)
            {
                root.AddView(view);
            }
            return view;
        }

        private View Create(XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            var view = Factory == null ? null : Factory.OnCreateView(element.Name.LocalName, Context, attrs);
            view = view ?? CreateView(element.Name.LocalName, Context, attrs);
            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Create(child));
            }
            return view;
        }

        /// <summary>
        /// A plain name is an Android widget or view; a dotted one is a full class name.
        /// </summary>
        public static View CreateView(string name, Context context, IAttributeSet attrs)
        {
            var type = name.Contains(".")
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }
                    .Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new InvalidOperationException("Unknown view " + name);
            }
            return (View)Activator.CreateInstance(type, context, attrs);
        }
    }
}
