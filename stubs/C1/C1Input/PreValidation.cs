namespace C1.Win.C1Input
{
    public class PreValidation
    {
        public C1.Win.C1Input.PreValidationInheritFlags Inherit { get; set; }
        public C1.Win.C1Input.PreValidationTypeEnum Validation { get; set; }
    }
}
