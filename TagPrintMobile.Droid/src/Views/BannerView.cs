using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Cirrious.MvvmCross.Plugins.Messenger;
using Java.Lang;
using TagPrintMobile.Core;
using TagPrintMobile.Core.Interaction;
using TagPrintMobile.Core.Messages;
using TagPrintMobile.Core.Printing;
using TagPrintMobile.Core.ViewModels;
using String = System.String;

namespace TagPrintMobile.Droid.Views
{
    /// <summary>
    /// Hosts the label text editor with bold, italic, underline, sequence and alignment controls,
    /// and asks for confirmation before printing.
    /// </summary>
    [Activity(Label = "Create", WindowSoftInputMode = SoftInput.AdjustPan)]
    public class BannerView : BasePrintActivity
    {
        private AlertDialog.Builder builder;
        private View userDistanceElement;
        private View userGapElement;
        private View printSettingCutEveryElement;
        private View sequenceSettingsGroupElement;

        public new BannerViewModel ViewModel
        {
            get { return (BannerViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        /// <summary>
        /// Each settings group has its visibility recomputed from the view model whenever a
        /// ShowHideMessage arrives.
        /// </summary>
        protected override void ShowHide(ShowHideMessage msg)
        {
            ShowHideLabelElements();
            ShowHidePrintSettingElements();
            ShowHideSequenceElements();
        }

        private void ShowHideLabelElements()
        {
            // The distance and gap fields are shown only in the UserEntered mode.
            ViewStates state = ViewModel.BannerMode == ContinuousMode.UserEntered ? ViewStates.Visible : ViewStates.Gone;
            userDistanceElement.Visibility = state;
            userGapElement.Visibility = state;
        }

        private void ShowHidePrintSettingElements()
        {
            printSettingCutEveryElement.Visibility = ViewModel.CutEach ? ViewStates.Visible : ViewStates.Gone;
        }

        private void ShowHideSequenceElements()
        {
            var state = ViewModel.IsSequence ? ViewStates.Visible : ViewStates.Gone;
            sequenceSettingsGroupElement.Visibility = state;
        }

        protected override void OnDestroy()
        {
            ViewModel.ConfirmPrintRequest.Raised -= ConfirmPrintRequestOnRaised;
            base.OnDestroy();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // this is a kludge because the binding is NOT working right for the
            // organic labels; when the printview is displayed right after the 
            // print settings view is displayed, the organic label template is 
            // NOT shown but then if you close the printsettings view, the
            // organic label template appears -- like the bindings are being applied
            // to the wrong instance -- so even though the line of code below isn't needed for
            // date labels; it is needed for orgainc/silver-and-hole
            EditText editText = FindViewById<EditText>(Resource.Id.editText);
            // This reloads the editor from the view model's HTML on every resume.
            editText.TextFormatted = Html.FromHtml(ViewModel.Text);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.bannerView);

            ViewModel.ConfirmPrintRequest.Raised += ConfirmPrintRequestOnRaised;

            // "Arial" is swapped for "Sans" before the font is bound to the editor.
            if (ViewModel.Font == "Arial")
            {
                ViewModel.Font = "Sans";
            }

            userDistanceElement = FindViewById(Resource.Id.settingsDistance);
            userGapElement = FindViewById(Resource.Id.settingsGap);
            printSettingCutEveryElement = FindViewById(Resource.Id.settingsCutEvery);
            sequenceSettingsGroupElement = FindViewById(Resource.Id.sequenceSettingsGroup);

            ShowHideLabelElements();
            ShowHidePrintSettingElements();
            ShowHideSequenceElements();

            var editText = FindViewById<EditText>(Resource.Id.editText);
            editText.TextFormatted = Html.FromHtml(ViewModel.Text);
            // Each edit is written back to the view model as HTML, so the formatting spans survive
            // the round trip.
            editText.TextChanged += (sender, e) =>
            {
                // remove trailing newlines from the html text
                var text = Html.ToHtml(new SpannedString(editText.TextFormatted));
                // Trailing newline characters are stripped one at a time, so the stored text never
                // ends in '\n'; an empty string leaves the loop at once.
                while (text.Length > 0 && text[text.Length - 1] == '\n')
                {
                    text = text.Substring(0, text.Length - 1);
                }
                ViewModel.Text = text;
            };

            // Only the Done action is marked as handled, so every other IME action keeps its
            // default behaviour.
            editText.EditorAction += (sender, e) =>
            {
                e.Handled = false;
                if (e.ActionId == ImeAction.Done)
                {
                    e.Handled = true;
                    editText.ClearComposingText();
                }
            };

            var addSequenceButton = FindViewById<ImageButton>(Resource.Id.buttonSequence);
            addSequenceButton.Click += (sender, e) =>
            {
                // The placeholder "{+1}" is inserted at the caret; if text is selected, it goes in
                // at the start of the selection and the selection is not replaced.
                int position = editText.SelectionStart;
                var builder = new SpannableStringBuilder(editText.TextFormatted);
                builder.Insert(position, new SpannableString("{+1}"));
                editText.TextFormatted = builder;
                // The caret is moved 4 characters forward, which is the length of "{+1}", so it
                // sits just after the placeholder.
                editText.SetSelection(position + 4);
            };

            var boldButton = FindViewById<ImageButton>(Resource.Id.boldButton);
            boldButton.Click += (sender, e) =>
            {
                ApplyFormat(editText, TypefaceStyle.Bold);
            };

            var italicButton = FindViewById<ImageButton>(Resource.Id.italicButton);
            italicButton.Click += (sender, e) =>
            {
                ApplyFormat(editText, TypefaceStyle.Italic);
            };

            var underlineButton = FindViewById<ImageButton>(Resource.Id.underlineButton);
            underlineButton.Click += (sender, e) =>
            {
                // This toggles underline on the selection: if any underline span overlaps the
                // selection, every overlapping span is removed in full and no new span is added.
                int start = editText.SelectionStart;
                int end = editText.SelectionEnd;
                var editTextSpan = new SpannableString(editText.TextFormatted);
                if (editTextSpan == null)
                {
                    return;
                }
                bool removed = false;
                Java.Lang.Object[] spans = editTextSpan.GetSpans(start, end, Java.Lang.Class.FromType(typeof(UnderlineSpan)));
                foreach (var span in spans)
                {
                    editTextSpan.RemoveSpan(span);
                    removed = true;
                }

                if (removed)
                {
                    editText.TextFormatted = editTextSpan;
                    editText.SetSelection(start, end);
                    return;
                }

                // ExclusiveExclusive stops the underline from spreading to characters typed at
                // either edge of the range.
                editTextSpan.SetSpan(new UnderlineSpan(), start, end, SpanTypes.ExclusiveExclusive);
                editText.TextFormatted = editTextSpan;
                editText.SetSelection(start, end);
            };

            var alignLeftButton = FindViewById<ImageButton>(Resource.Id.alignLeftButton);
            alignLeftButton.Click += (sender, e) =>
            {
                ViewModel.Alignment = Alignment.Left;
            };

            var alignCenterButton = FindViewById<ImageButton>(Resource.Id.alignCenterButton);
            alignCenterButton.Click += (sender, e) =>
            {
                ViewModel.Alignment = Alignment.Center;
            };

            var alignRightButton = FindViewById<ImageButton>(Resource.Id.alignRightButton);
            alignRightButton.Click += (sender, e) =>
            {
                ViewModel.Alignment = Alignment.Right;
            };
        }

        /// <summary>
        /// Works like the underline toggle, but only StyleSpans of the given style are removed, so
        /// bold and italic can be toggled separately.
        /// </summary>
        private void ApplyFormat(EditText editText, TypefaceStyle style)
        {
            int start = editText.SelectionStart;
            int end = editText.SelectionEnd;
            var editTextSpan = new SpannableString(editText.TextFormatted);
            if (editTextSpan == null)
            {
                return;
            }
            bool removed = false;
            Java.Lang.Object[] spans = editTextSpan.GetSpans(start, end, Java.Lang.Class.FromType(typeof(StyleSpan)));
            foreach (var o in spans)
            {
                var span = (StyleSpan) o;
                if (span.Style == style)
                {
                    editTextSpan.RemoveSpan(span);
                    removed = true;
                }
            }

            if (removed)
            {
                editText.TextFormatted = editTextSpan;
                editText.SetSelection(start, end);
                return;
            }

            // When nothing was removed, a new span covers exactly the selection; with an empty
            // selection it covers zero characters.
            editTextSpan.SetSpan(new StyleSpan(style), start, end, SpanTypes.ExclusiveExclusive);
            editText.TextFormatted = editTextSpan;
            editText.SetSelection(start, end);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_print)
            {
                ViewModel.PrintCommand.Execute();
            }
            // Returns true for every item, including unknown ones, so the host activity never
            // handles the menu further.
            return true; // to stop propagation
        }

        private void ConfirmPrintRequestOnRaised(object sender, InteractionRequestedEventArgs args)
        {
            // Only Confirmation contexts are handled; any other request is ignored and its
            // callback is never invoked.
            var confirm = args.Context as Confirmation;
            if (confirm == null)
            {
                return;
            }

            builder = new AlertDialog.Builder(this);
            builder.SetTitle("TagPrint Xpress");
            // Both buttons set the Confirmed flag and then invoke the callback, so the view model
            // always gets an answer, except when the dialog is dismissed without either button.
            builder.SetPositiveButton("OK", (o, eventArgs) =>
            {
                confirm.Confirmed = true;
                args.Callback.Invoke();
            });
            builder.SetNegativeButton("Cancel", (o, eventArgs) =>
            {
                confirm.Confirmed = false;
                args.Callback.Invoke();
            });

            builder.SetMessage(confirm.Content);
            builder.Show();
        }
    }
}
