// Stands in for ComponentOne's C1FlexGrid CellStyle: a named style; the code only hands styles to columns.
namespace C1.Win.C1FlexGrid
{
    public class CellStyle
    {
    }
}
