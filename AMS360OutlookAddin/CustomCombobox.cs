/*
 * Raises DelayedTextChanged once typing pauses for a second, restarting a WinForms timer on every
 * text change so a burst of edits yields one event. A flag set on MouseDown and cleared on
 * MouseClick lets MouseUp raise a click when none arrived.
 */
using System;
using System.Windows.Forms;

namespace Telverel.Activate
{
    public class CustomCombobox : ComboBox
    {
        public event EventHandler DelayedTextChanged;
        private Timer _timer = new Timer();
        private bool _mouseClickPending;

        public CustomCombobox()
        {
            _timer.Interval = 1000;
            _timer.Tick += new EventHandler(timerTick);
        }

        private void timerTick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per burst rather than every second.
            _timer.Stop();
            OnTextChangedDelayed();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Stop then Start restarts the countdown: changes at 0 ms and 600 ms give one event at
            // 1600 ms.
            _timer.Stop();
            _timer.Start();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mouseClickPending = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Clearing here keeps MouseUp from raising a second click.
            _mouseClickPending = false;
            base.OnMouseClick(e);
        }

        //Mono raises no MouseClick for a combo box: raise it on MouseUp when none came since MouseDown
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_mouseClickPending)
            {
                OnMouseClick(e);
            }
            base.OnMouseUp(e);
        }

        protected virtual void OnTextChangedDelayed()  
        {
            // With no subscribers nothing is raised.
            if (DelayedTextChanged != null)
            {
                DelayedTextChanged(this, EventArgs.Empty);
            }
        }
    }
}
