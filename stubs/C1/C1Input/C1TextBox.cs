namespace C1.Win.C1Input
{
    public class C1TextBox : System.Windows.Forms.TextBox
    {
        public System.Drawing.Color BorderColor { get; set; }
        public bool EmptyAsNull { get; set; }
        public C1.Win.C1Input.FormatTypeEnum FormatType { get; set; }
        public C1.Win.C1Input.PostValidation PostValidation { get; set; }
        public C1.Win.C1Input.PreValidation PreValidation { get; set; }
        public object Value { get; set; }
    }
}
