namespace C1.Win.C1Input
{
    public class PostValidation
    {
        public C1.Win.C1Input.PostValidationTypeEnum Validation { get; set; }
    }
}
