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

        // Moves a column to another place, and the grid shows it there.
        public void Move(int indexOld, int indexNew)
        {
            Column c = list[indexOld];
            list.RemoveAt(indexOld);
            list.Insert(indexNew, c);
            for (int i = 1; i < list.Count; i++)
            {
                list[i].GridColumn.DisplayIndex = i - 1;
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
