using System;

namespace FA.Form.Control
{
    /// <summary>
    /// The text box of voucher numbers (shown right-aligned): with TrimStart, the blanks typed before the
    /// number are dropped from the value when the box is left; otherwise the text is kept as typed.
    /// </summary>
    public class FATextBoxPadL : FA.Form.Control.FATextBox
    {
        public bool TrimStart { get; set; }

        protected override void OnLeave(EventArgs e)
        {
            string text = Value as string;
            if (TrimStart && text != null)
            {
                Value = text.TrimStart();
            }
            base.OnLeave(e);
        }
    }
}
