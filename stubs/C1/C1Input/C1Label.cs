namespace C1.Win.C1Input
{
    public class C1Label : System.Windows.Forms.Label
    {
        public object Value { get; set; }
    }
}
