namespace C1.Win.C1Input
{
    public enum FormatTypeEnum
    {
        NumericEditFixedPoint = 1,
        ShortDate = 0,
    }
}
