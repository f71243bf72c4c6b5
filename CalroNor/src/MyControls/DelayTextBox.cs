using System;
using System.Windows.Forms;

namespace MyControls
{
    public class DelayTextBox : TextBox
    {
        private readonly Timer delayTimer = new Timer { Interval = 600 };

        public DelayTextBox()
        {
            delayTimer.Tick += (s, e) => { delayTimer.Stop(); base.OnTextChanged(EventArgs.Empty); };
        }

        protected override void OnTextChanged(EventArgs e)
        {
            delayTimer.Stop();
            if (Focused)
                delayTimer.Start();
            else
                base.OnTextChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                delayTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
