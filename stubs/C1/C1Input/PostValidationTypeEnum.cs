// Stands in for ComponentOne's C1Input PostValidationTypeEnum (a designer setting, kept, not applied).
namespace C1.Win.C1Input
{
    public enum PostValidationTypeEnum
    {
        CharactersChecked = 0,
        NotEmpty = 1,
        PreValidation = 2,
    }
}
