// Stands in for ComponentOne's C1Label: a Label that shows its Value as text.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Label : Label, ISupportInitialize
    {
        private object value;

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
