namespace C1.Win.C1List
{
    public enum LineStyleEnum
    {
        None = 0,
    }
}
