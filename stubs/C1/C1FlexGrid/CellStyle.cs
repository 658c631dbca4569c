namespace C1.Win.C1FlexGrid
{
    public class CellStyle
    {
    }
}
