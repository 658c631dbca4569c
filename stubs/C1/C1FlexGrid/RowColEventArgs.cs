// Stands in for ComponentOne's C1FlexGrid RowColEventArgs: the cell (row, column) an edit or delete event is
// about; Cancel stops a Before... event's action.
namespace C1.Win.C1FlexGrid
{
    public class RowColEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public int Col { get; set; }
        public int Row { get; set; }
    }
}
