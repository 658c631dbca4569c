namespace C1.Win.C1Input
{
    public enum PostValidationTypeEnum
    {
        CharactersChecked = 0,
        NotEmpty = 1,
        PreValidation = 2,
    }
}
