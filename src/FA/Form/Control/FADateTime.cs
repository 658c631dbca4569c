using System;

namespace FA.Form.Control
{
    /// <summary>
    /// The suite's date box; OldValue is the Value it had when it got the focus. AttachInGrid is a designer
    /// setting, kept as given.
    /// </summary>
    public class FADateTime : C1.Win.C1Input.C1DateEdit
    {
        public bool AttachInGrid { get; set; }
        public object OldValue { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            OldValue = Value;
            base.OnEnter(e);
        }
    }
}
