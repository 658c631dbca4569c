using System;

namespace FA.Form.Control
{
    /// <summary>
    /// The suite's number box; OldValue is the Value it had when it got the focus (the code sets it too).
    /// </summary>
    public class FANumeric : C1.Win.C1Input.C1NumericEdit
    {
        public object OldValue { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            OldValue = Value;
            base.OnEnter(e);
        }
    }
}
