namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : C1.Win.C1FlexGrid.C1FlexGridBase
    {
    }
}
