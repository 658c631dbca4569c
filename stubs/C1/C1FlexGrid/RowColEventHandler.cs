// Stands in for ComponentOne's C1FlexGrid RowColEventHandler.
namespace C1.Win.C1FlexGrid
{
    public delegate void RowColEventHandler(object sender, C1.Win.C1FlexGrid.RowColEventArgs e);
}
