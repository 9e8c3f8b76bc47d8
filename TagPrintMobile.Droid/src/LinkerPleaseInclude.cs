/*
 * Keeps the Xamarin.Android linker from removing members that MvvmCross binding reaches only
 * through reflection. Each method references the events and properties bindings use on one widget
 * or interface. Nothing has to call these methods, because referencing the members in compiled
 * code is enough.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Widget;
using Android.Views;
using Android.Text;

namespace TagPrintMobile.Droid
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Reading and writing Text keeps both the getter and the setter of the property.
            button.Click += (s, e) => { button.Text = button.Text + ""; };
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) =>
            {
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include(View view)
        {
            view.Click += (s, e) => { view.ContentDescription = view.ContentDescription + ""; };
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) => text.Text = "" + text.Text;
            text.Hint = "" + text.Hint;
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => { cb.Checked = !cb.Checked; };
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) => { sb.Progress = sb.Progress + 1; };
        }
        
		public void Include(INotifyCollectionChanged changed)
		{
			changed.CollectionChanged += (s, e) =>
			{
				// The format call references every NotifyCollectionChangedEventArgs property that
				// collection bindings read. The string itself is discarded.
				var x = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
			};
		}

        public void Include(ICommand command)
		{
            // References CanExecuteChanged, CanExecute and Execute, which command bindings use.
            command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
		}
	}
}
