// Stands in for ComponentOne's C1Input PostValidation: the designer's setting, kept, not applied.
namespace C1.Win.C1Input
{
    public class PostValidation
    {
        public C1.Win.C1Input.PostValidationTypeEnum Validation { get; set; }
    }
}
