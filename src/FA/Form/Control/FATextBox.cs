namespace FA.Form.Control
{
    public class FATextBox : C1.Win.C1Input.C1TextBox
    {
        public FATextBox() { }
        public bool AttachInGrid { get; set; }
        public object Items { get; set; }
        public object OldValue { get; set; }
    }
}
