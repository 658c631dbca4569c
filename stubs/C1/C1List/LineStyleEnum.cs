// Stands in for ComponentOne's C1List LineStyleEnum (a designer setting, kept, not applied).
namespace C1.Win.C1List
{
    public enum LineStyleEnum
    {
        None = 0,
    }
}
