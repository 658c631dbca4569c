namespace C1.Win.C1Input
{
    public class C1NumericEdit : C1.Win.C1Input.C1DropDownControl
    {
        public string CustomFormat { get; set; }
    }
}
