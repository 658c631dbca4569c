// Stands in for ComponentOne's C1FlexGrid ColumnCollection: the columns in display order, Cols[0] being the
// row-header column; found by index or by name (ignoring case; null when there is none).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class ColumnCollection
    {
        private readonly List<Column> list = new List<Column> { new Column(null) };

        public int Count
        {
            get { return list.Count; }
        }

        public Column this[string name]
        {
            get { return list.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) && c.Name != ""); }
        }

        public Column this[int index]
        {
            get { return list[index]; }
        }

        // Moves a column to another place, and the grid shows it there (its column i - 1 is Cols[i]).
        public void Move(int indexOld, int indexNew)
        {
            Column c = list[indexOld];
            DataGridView grid = c.GridColumn.DataGridView;
            list.RemoveAt(indexOld);
            list.Insert(indexNew, c);
            grid.Columns.Remove(c.GridColumn);
            grid.Columns.Insert(indexNew - 1, c.GridColumn);
            foreach (DataGridViewColumn gc in grid.Columns)
            {
                gc.DisplayIndex = gc.Index;
            }
        }

        internal void Clear()
        {
            list.RemoveRange(1, list.Count - 1);
        }

        internal void Add(Column c)
        {
            list.Add(c);
        }

        internal int IndexOf(DataGridViewColumn gridColumn)
        {
            return list.FindIndex(c => c.GridColumn == gridColumn);
        }
    }
}
