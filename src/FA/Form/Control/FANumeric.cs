namespace FA.Form.Control
{
    public class FANumeric : C1.Win.C1Input.C1NumericEdit
    {
        public FANumeric() { }
        public object OldValue { get; set; }
    }
}
