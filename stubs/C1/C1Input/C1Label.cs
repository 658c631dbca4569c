// Stands in for ComponentOne's C1Label: a Label that shows its Value as text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Label : Label, ISupportInitialize
    {
        private object value;

        public C1Label()
        {
            // An empty label keeps one pixel of width: Mono leaves a control without width unmapped and the
            // z-order of its siblings then goes wrong, so a group box meant to lie behind them covers them.
            MinimumSize = new Size(1, 0);
        }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Text = Convert.ToString(value);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
