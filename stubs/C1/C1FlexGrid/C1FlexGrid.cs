// Stands in for ComponentOne's C1FlexGrid (all of its behaviour is in C1FlexGridBase here).
namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : C1.Win.C1FlexGrid.C1FlexGridBase
    {
    }
}
