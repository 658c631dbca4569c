// Stands in for ComponentOne's C1Input PreValidation: the designer's settings, kept, not applied.
namespace C1.Win.C1Input
{
    public class PreValidation
    {
        public C1.Win.C1Input.PreValidationInheritFlags Inherit { get; set; }
        public C1.Win.C1Input.PreValidationTypeEnum Validation { get; set; }
    }
}
