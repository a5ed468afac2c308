using System;
using System.Windows.Forms;

namespace Telverel.Activate
{
    public class CustomCombobox : ComboBox
    {
        public event EventHandler DelayedTextChanged;
        private Timer _timer = new Timer();

        public CustomCombobox()
        {
            _timer.Interval = 1000;
            _timer.Tick += new EventHandler(timerTick);
        }

        private void timerTick(object sender, EventArgs e)
        {
            _timer.Stop();
            OnTextChangedDelayed();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _timer.Stop();
            _timer.Start();
        }

        protected virtual void OnTextChangedDelayed()  
        {
            if (DelayedTextChanged != null)
            {
                DelayedTextChanged(this, EventArgs.Empty);
            }
        }
    }
}
