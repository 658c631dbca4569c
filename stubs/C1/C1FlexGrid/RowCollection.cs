// Stands in for ComponentOne's C1FlexGrid RowCollection: Rows[0] is the header row, Rows[i] the (i - 1)th row
// of the bound view as the grid shows it.
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class RowCollection
    {
        private readonly DataGridView grid;

        internal RowCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        public Row this[int index]
        {
            get { return new Row(index == 0 ? null : grid.Rows[index - 1].DataBoundItem); }
        }
    }
}
