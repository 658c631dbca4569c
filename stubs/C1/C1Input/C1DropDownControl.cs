// Stands in for ComponentOne's C1DropDownControl: a C1TextBox whose drop-down button setting is kept, not shown.
namespace C1.Win.C1Input
{
    public class C1DropDownControl : C1.Win.C1Input.C1TextBox
    {
        public C1.Win.C1Input.DropDownControlButtonFlags VisibleButtons { get; set; }
    }
}
