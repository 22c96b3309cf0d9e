/*
 * Abstract base for a platform dialog that collects plain or secret text inputs, with values read
 * and written by index, and reports the user's choice through OnAccepted or OnRejected.
 */
using System;

namespace Draronor
{
    public abstract class InputDialog
    {
        public abstract bool Visible { get; }
        public abstract string Title { get; set; }
        public abstract string PositiveButtonLabel { get; set; }
        public abstract string NegativeButtonLabel { get; set; }

        public event EventHandler OnAccepted;
        public event EventHandler OnRejected;

        public abstract void AddPlainInput(string label);
        public abstract void AddSecretInput(string label);
        public abstract void SetInputValue(int inputIndex, string value);
        public abstract string GetInputValue(int inputIndex);

        public abstract void Show();
        public abstract void Hide();

        /// <summary>
        /// Subclasses call Accept or Reject to raise the matching event; with no subscribers,
        /// nothing happens.
        /// </summary>
        protected void Accept()
        {
            if (OnAccepted != null)
            {
                OnAccepted(this, EventArgs.Empty);
            }
        }

        protected void Reject()
        {
            if (OnRejected != null)
            {
                OnRejected(this, EventArgs.Empty);
            }
        }
    }
}
