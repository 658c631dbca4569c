namespace C1.Win.C1Input
{
    public class C1DateEdit : C1.Win.C1Input.C1DropDownControl
    {
    }
}
