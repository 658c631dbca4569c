namespace FA.Form.Control
{
    public class FADateTime : C1.Win.C1Input.C1DateEdit
    {
        public FADateTime() { }
        public bool AttachInGrid { get; set; }
        public object OldValue { get; set; }
    }
}
