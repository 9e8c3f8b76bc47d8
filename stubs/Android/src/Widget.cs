// Plain stand-in for Mono.Android's Android.Widget and Android.Webkit types: widgets as plain
// objects with properties and events; the device (Device.cs) shows them and raises their events.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TextView : View
    {
        private ICharSequence text = new SpannableString(string.Empty);

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            text = new SpannableString(attrs.GetAttributeValue(AndroidNamespace, "text") ?? string.Empty);
            Hint = attrs.GetAttributeValue(AndroidNamespace, "hint");
        }

        public class EditorActionEventArgs : EventArgs
        {
            public ImeAction ActionId { get; private set; }

            public bool Handled { get; set; }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public string Text
        {
            get { return text.ToString(); }
            set { TextFormatted = new SpannableString(value ?? string.Empty); }
        }

        public virtual ICharSequence TextFormatted
        {
            get { return text; }
            set
            {
                text = value ?? new SpannableString(string.Empty);
                OnTextSet();
                var handler = TextChanged;
                if (handler != null)
                {
                    handler(this, new TextChangedEventArgs());
                }
            }
        }

        protected virtual void OnTextSet()
        {
        }

        /// <summary>
        /// Bold, italic and underlined runs show as b, i and u tags.
        /// </summary>
        protected internal override string ScreenText()
        {
            var spanned = text as ISpanned;
            var shown = spanned == null || text.Length() == 0 ? text.ToString()
                : System.Net.WebUtility.HtmlDecode(Html.ToHtml(spanned).Replace("<p dir=\"ltr\">", "").Replace("</p>\n", "").Replace("<br>\n", "\n")).Replace('\u00A0', ' ');
            return "\"" + shown + "\"" + (Gravity == GravityFlags.NoGravity ? string.Empty : " aligned " + Gravity);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        protected override void OnTextSet()
        {
            SelectionStart = System.Math.Min(SelectionStart, TextFormatted.Length());
            SelectionEnd = System.Math.Min(SelectionEnd, TextFormatted.Length());
        }

        public void SetSelection(int index)
        {
            SetSelection(index, index);
        }

        public void SetSelection(int start, int stop)
        {
            if (start < 0 || stop > TextFormatted.Length() || start > stop)
            {
                throw new IndexOutOfRangeException(string.Format("setSelection {0}, {1} out of range", start, stop));
            }
            SelectionStart = start;
            SelectionEnd = stop;
        }

        public void ClearComposingText()
        {
        }

        protected internal override string ScreenText()
        {
            var selection = SelectionStart == SelectionEnd ? string.Empty : string.Format(" selected {0}-{1}", SelectionStart, SelectionEnd);
            return base.ScreenText() + selection;
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Click += (sender, args) => Checked = !Checked;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                var handler = CheckedChange;
                if (handler != null)
                {
                    handler(this, new CheckedChangeEventArgs());
                }
            }
        }

        protected internal override string ScreenText()
        {
            return (Checked ? "[x] " : "[ ] ") + base.ScreenText();
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public enum ScaleType
        {
            FitCenter,
            CenterInside
        }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        protected internal override string ScreenText()
        {
            return Drawable != null ? "image " + Drawable.Name : base.ScreenText();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Max = int.Parse(attrs.GetAttributeValue(AndroidNamespace, "max") ?? "100");
        }

        public int Max { get; set; }

        public virtual int Progress { get; set; }

        protected internal override string ScreenText()
        {
            return string.Format("{0}/{1}", Progress, Max);
        }
    }

    public class SeekBar : ProgressBar
    {
        private int progress;

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class ProgressChangedEventArgs : EventArgs
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Values are kept between 0 and Max; a change raises ProgressChanged.
        /// </summary>
        public override int Progress
        {
            get { return progress; }
            set
            {
                value = System.Math.Max(0, System.Math.Min(Max, value));
                if (progress == value)
                {
                    return;
                }
                progress = value;
                var handler = ProgressChanged;
                if (handler != null)
                {
                    handler(this, new ProgressChangedEventArgs());
                }
            }
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract object GetItem(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(int position) : base(position)
            {
            }

            public bool Handled { get; set; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(int position) : base(position)
            {
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public BaseAdapter Adapter { get; set; }

        public void PerformItemClick(int position)
        {
            Raise(ItemClick, new ItemClickEventArgs(position));
        }

        public void PerformItemLongClick(int position)
        {
            Raise(ItemLongClick, new ItemLongClickEventArgs(position));
        }

        protected void RaiseItemSelected(int position)
        {
            Raise(ItemSelected, new ItemSelectedEventArgs(position));
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SelectedItemPosition = -1;
        }

        public int SelectedItemPosition { get; private set; }

        /// <summary>
        /// A person choosing an entry, which raises ItemSelected.
        /// </summary>
        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            RaiseItemSelected(position);
        }

        protected void ShowSelection(int position)
        {
            SelectedItemPosition = position;
        }

        protected internal override string ScreenText()
        {
            var items = Adapter == null ? new string[0] : Enumerable.Range(0, Adapter.Count).Select(i => "[" + i + "] " + Adapter.GetItem(i)).ToArray();
            var selected = SelectedItemPosition < 0 || Adapter == null ? "(none)" : "\"" + Adapter.GetItem(SelectedItemPosition) + "\"";
            return selected + " of " + (items.Length == 0 ? "nothing" : string.Join(", ", items));
        }
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TabHost : FrameLayout
    {
        private readonly List<TabSpec> tabs = new List<TabSpec>();
        private int currentTab = -1;

        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class TabSpec : Java.Lang.Object
        {
            public TabSpec(string tag)
            {
                Tag = tag;
            }

            public string Tag { get; private set; }

            public View Indicator { get; private set; }

            public Intent Content { get; private set; }

            public TabSpec SetIndicator(View view)
            {
                Indicator = view;
                return this;
            }

            public TabSpec SetContent(Intent intent)
            {
                Content = intent;
                return this;
            }
        }

        public class TabChangeEventArgs : EventArgs
        {
        }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        public TabWidget TabWidget
        {
            get { return FindViewById<TabWidget>(Android.Resource.Id.Tabs); }
        }

        public IList<TabSpec> Tabs
        {
            get { return tabs; }
        }

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec(tag);
        }

        /// <summary>
        /// The first tab added becomes the current one.
        /// </summary>
        public void AddTab(TabSpec tabSpec)
        {
            tabs.Add(tabSpec);
            TabWidget.AddView(tabSpec.Indicator);
            if (currentTab < 0)
            {
                CurrentTab = 0;
            }
        }

        /// <summary>
        /// Showing a tab starts or resumes the activity of its intent.
        /// </summary>
        public int CurrentTab
        {
            get { return currentTab; }
            set
            {
                if (value == currentTab || value < 0 || value >= tabs.Count)
                {
                    return;
                }
                currentTab = value;
                Device.Current.ShowTab((ActivityGroup)Context, tabs[value].Content);
                var handler = TabChanged;
                if (handler != null)
                {
                    handler(this, new TabChangeEventArgs());
                }
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        public Toast(Context context)
        {
        }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            Device.Current.ShowToast(this);
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    /// <summary>
    /// Shows the address it was asked to load.
    /// </summary>
    public class WebView : Android.Views.View
    {
        private readonly WebSettings settings = new WebSettings();

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings
        {
            get { return settings; }
        }

        public string Url { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        protected internal override string ScreenText()
        {
            return "web page " + Url;
        }
    }
}
