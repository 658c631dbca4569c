namespace C1.Win.C1Input
{
    [System.Flags]
    public enum DropDownControlButtonFlags
    {
        DropDown = 1,
        None = 0,
    }
}
