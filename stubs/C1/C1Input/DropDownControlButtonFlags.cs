// Stands in for ComponentOne's C1Input DropDownControlButtonFlags (a designer setting, kept, not shown).
namespace C1.Win.C1Input
{
    [System.Flags]
    public enum DropDownControlButtonFlags
    {
        DropDown = 1,
        None = 0,
    }
}
