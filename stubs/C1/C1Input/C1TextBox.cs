// Stands in for ComponentOne's C1TextBox: a TextBox holding a Value, shown through its format and taken back
// from what is typed (ValueChanged tells data bindings). Empty text is DBNull when EmptyAsNull. The border
// colour and the validation settings from the designer are kept, not applied.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1TextBox : TextBox, ISupportInitialize
    {
        private object value = "";
        private bool showing;

        public C1TextBox()
        {
            PostValidation = new PostValidation();
            PreValidation = new PreValidation();
        }

        public Color BorderColor { get; set; }
        public bool EmptyAsNull { get; set; }
        public FormatTypeEnum FormatType { get; set; }
        public PostValidation PostValidation { get; private set; }
        public PreValidation PreValidation { get; private set; }

        public event EventHandler ValueChanged;

        public object Value
        {
            get { return value; }
            set
            {
                SetValue(value);
                ShowValue();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // The value of the typed text, or null while the text is not a valid value.
        internal virtual object Parse(string text)
        {
            return text == "" && EmptyAsNull ? (object)DBNull.Value : text;
        }

        internal virtual string Format
        {
            get { return FormatType == FormatTypeEnum.ShortDate ? "d" : null; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!showing)
            {
                object typed = Parse(Text);
                if (typed != null)
                {
                    SetValue(typed);
                }
            }
            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            ShowValue();
            base.OnLeave(e);
        }

        private void SetValue(object newValue)
        {
            if (Equals(value, newValue))
            {
                return;
            }
            value = newValue;
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        internal void ShowValue()
        {
            IFormattable f = value as IFormattable;
            showing = true;
            Text = f != null ? f.ToString(Format, CultureInfo.CurrentCulture) : Convert.ToString(value);
            showing = false;
        }
    }
}
