/*
 * Shows a modal Android dialog with one labelled text field per input registered through
 * AddPlainInput or AddSecretInput. Each input is kept as a tuple of label, secret flag and current
 * value. Show builds a fresh dialog from those tuples. Either button copies the edited text back
 * into the tuples before calling Accept or Reject, so GetInputValue returns what the user typed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;

namespace Draronor
{
    public class AndroidInputDialog : InputDialog
    {
        /// <summary>
        /// Activity the dialog is built on.
        /// </summary>
        private Activity mainActivity;

        AlertDialog.Builder builder;
        /// <summary>
        /// The dialog on screen; Hide dismisses it.
        /// </summary>
        AlertDialog dialog;
        /// <summary>
        /// Index-aligned with inputLabels; rebuilt on every Show.
        /// </summary>
        List<EditText> inputEditTexts;
        
        /// <summary>
        /// Item1 is the label, Item2 is true for masked input, and Item3 is the current value (null
        /// until set).
        /// </summary>
        private List<Tuple<string, bool, string>> inputLabels;

        /// <summary>
        /// Set by Show and cleared by Hide or a button press; Show does nothing while it is set.
        /// </summary>
        private bool visible;

        public override string NegativeButtonLabel { get; set; }

        public override string PositiveButtonLabel { get; set; }

        public override string Title { get; set; }

        public AndroidInputDialog(Activity mainActivity)
        {
            this.mainActivity = mainActivity;

            this.inputLabels = new List<Tuple<string, bool, string>>();
        }

        public override bool Visible
        {
            get { return visible; }
        }

        public override void Hide()
        {
            if (!visible)
                return;

            visible = false;
            dialog.Dismiss();
        }

        public override void Show()
        {
            if (visible)
                return;

            builder = new AlertDialog.Builder(mainActivity);
            // Not cancelable: Back or an outside tap cannot close it, so it closes only through a
            // button, which always runs Accept or Reject.
            builder.SetCancelable(false);
            builder.SetTitle(Title);

            builder.SetPositiveButton(PositiveButtonLabel, (dialog, whichButton) =>
            {
                this.visible = false;
                // Values are copied before Accept so handlers reading GetInputValue see the edited
                // text.
                _copyInputValues();
                this.Accept();
            });

            builder.SetNegativeButton(NegativeButtonLabel, (dialog, whichButton) =>
            {
                this.visible = false;
                _copyInputValues();
                this.Reject();
            });

            LinearLayout layout = new LinearLayout(mainActivity);
            layout.Orientation = Orientation.Vertical;

            this.inputEditTexts = new List<EditText>();

            foreach (var inputLabel in inputLabels)
            {
                LinearLayout subLayout = new LinearLayout(mainActivity);
                subLayout.Orientation = Orientation.Horizontal;

                var textView = new TextView(mainActivity);
                textView.Text = inputLabel.Item1;

                var editText = new EditText(mainActivity);
                editText.Text = inputLabel.Item3;

                // The password variation masks typed characters.
                if (inputLabel.Item2)
                {
                    editText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                }
                else
                {
                    editText.InputType = InputTypes.ClassText;
                }

                // Puts the cursor after any prefilled text.
                if (inputLabel.Item3 != null)
                {
                    editText.SetSelection(inputLabel.Item3.Length);
                }

                // Zero base width with weights 25 and 75 gives the label a quarter of the row and
                // the field three quarters.
                subLayout.AddView(textView, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent)
                {
                    Weight = 25,
                    Gravity = Android.Views.GravityFlags.CenterVertical,
                    LeftMargin = 5
                });         

                subLayout.AddView(editText, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent)
                {
                    Weight = 75
                });
                
                layout.AddView(subLayout, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
                
                inputEditTexts.Add(editText);
            }

            builder.SetView(layout);
            dialog = builder.Show();

            this.visible = true;
        }

        private void _copyInputValues()
        {
            // Relies on inputEditTexts having an entry for every label, so inputs must not be
            // added while the dialog is shown.
            for (int i = 0; i < inputLabels.Count; i++)
            {
                var editText = inputEditTexts[i];
                inputLabels[i] = new Tuple<string, bool, string>(inputLabels[i].Item1, inputLabels[i].Item2, editText.Text);
            }
        }

        public override void AddPlainInput(string label)
        {
            this.AddInput(label, false);
        }

        public override void AddSecretInput(string label)
        {
            this.AddInput(label, true);
        }

        private void AddInput(string label, bool secret)
        {
            inputLabels.Add(new Tuple<string, bool, string>(label, secret, null));
        }

        public override void SetInputValue(int inputIndex, string value)
        {
            // Tuples are immutable, so the entry is replaced; an index outside the added inputs
            // throws.
            inputLabels[inputIndex] = new Tuple<string, bool, string>(inputLabels[inputIndex].Item1, inputLabels[inputIndex].Item2, value);
        }

        public override string GetInputValue(int inputIndex)
        {
            // Null until a value is set or the dialog is closed with a button.
            return inputLabels[inputIndex].Item3;
        }
    }
}
