// Stands in for ComponentOne's C1Input PreValidationInheritFlags (a designer setting, kept, not applied).
namespace C1.Win.C1Input
{
    [System.Flags]
    public enum PreValidationInheritFlags
    {
        Base = 4,
        Constraints = 1,
        GotFocus = 16,
        Keyboard = 8,
        LostFocus = 32,
        Text = 2,
    }
}
