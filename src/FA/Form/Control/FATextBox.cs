using System;

namespace FA.Form.Control
{
    /// <summary>
    /// The suite's text box. OldValue is the Value the box had when it got the focus (the code sets it too);
    /// AttachInGrid and Items are designer settings, kept as given.
    /// </summary>
    public class FATextBox : C1.Win.C1Input.C1TextBox
    {
        public bool AttachInGrid { get; set; }
        public object Items { get; set; }
        public object OldValue { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            OldValue = Value;
            base.OnEnter(e);
        }
    }
}
