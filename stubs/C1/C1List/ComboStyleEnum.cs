// Stands in for ComponentOne's C1List ComboStyleEnum: DropdownList allows only a choice from the list; any
// other value lets text be typed as well.
namespace C1.Win.C1List
{
    public enum ComboStyleEnum
    {
        DropdownList = 2,
    }
}
