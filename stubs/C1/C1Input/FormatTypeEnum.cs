// Stands in for ComponentOne's C1Input FormatTypeEnum: ShortDate shows a date value as a short date;
// NumericEditFixedPoint leaves a number to its CustomFormat (plain digits without one).
namespace C1.Win.C1Input
{
    public enum FormatTypeEnum
    {
        ShortDate = 1,
        NumericEditFixedPoint = 2,
    }
}
