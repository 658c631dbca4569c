namespace C1.Win.C1FlexGrid
{
    public enum KeyActionEnum
    {
        MoveAcross = 2,
    }
}
