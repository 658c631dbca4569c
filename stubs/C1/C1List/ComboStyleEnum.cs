namespace C1.Win.C1List
{
    public enum ComboStyleEnum
    {
        DropdownList = 0,
    }
}
