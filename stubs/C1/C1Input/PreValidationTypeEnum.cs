// Stands in for ComponentOne's C1Input PreValidationTypeEnum (a designer setting, kept, not applied).
namespace C1.Win.C1Input
{
    public enum PreValidationTypeEnum
    {
        AlwaysValid = 1,
        CharactersChecked = 0,
        ExactList = 2,
    }
}
